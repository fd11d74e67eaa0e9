/*
 * Shows a modal message box: a plain one for success, or one titled "Error Message" with an error
 * icon.
 */
using System.Windows.Forms;

namespace Creator
{
    public class ShowMessageBox
    {
        public static void ShowSucceedMessage(string msg)
        {
            MessageBox.Show(msg);
        }

        public static void ShowErrorMessage(string msg)
        {
            MessageBox.Show(msg, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
