/*
 * Checks that the DecOrHex control on a freshly opened main window reads typed text in whichever
 * base its radio buttons select, rewrites the box when the base changes, and shows a value
 * assigned to DecHex. Private parts are reached by reflection, and every step runs on the window's
 * UI thread through Do.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Creator.Tests
{
    [Collection("MainWindow")]
    public class DecOrHexTests
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name leaves GetField null, so GetValue
        /// throws.
        /// </summary>
        private static T Part<T>(DecOrHex control, string name)
        {
            return (T)typeof(DecOrHex).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        [Fact]
        public void A_typed_number_is_DecHex_in_either_base_and_DecHex_shows_in_the_box()
        {
            // With no saved settings the box starts in hex, as the first assertion expects.
            MainWindow.ForgetSettings();
            using (var window = new MainWindow())
            {
                window.Do(() =>
                {
                    DecOrHex control = window.Control<DecOrHex>("decPmtPID");
                    TextBox box = Part<TextBox>(control, "txtHexDec");

                    box.Text = "1F";
                    Assert.Equal(0x1Fu, control.DecHex);

                    // Switching base rewrites the same value: 0x1F becomes "31".
                    Part<RadioButton>(control, "radDec").Checked = true;
                    Assert.Equal("31", box.Text);
                    box.Text = "300";
                    Assert.Equal(300u, control.DecHex);

                    // 0x1234 is 4660 in decimal.
                    control.DecHex = 0x1234;
                    Assert.Equal("4660", box.Text);
                    Part<RadioButton>(control, "radHex").Checked = true;
                    Assert.Equal("1234", box.Text);
                    Assert.Equal(0x1234u, control.DecHex);
                });
            }
        }
    }
}
