using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Creator;

namespace Creator.Tests
{
    /// <summary>
    /// Runs FormMain as Program.Main does, on its own UI thread, and lets a test reach its controls
    /// and answer its message boxes.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        public FormMain Form { get; private set; }

        static MainWindow()
        {
            // The program reads BaseDirectory + a file name. .NET Framework ends the test domain's
            // base with a separator, Mono keeps it as xunit gives it, without one.
            string appBase = AppDomain.CurrentDomain.BaseDirectory;
            if (!appBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                                                              .GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase = appBase + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Starts from no remembered settings, as RemoveFromXML leaves them.
        /// </summary>
        public static void ForgetSettings()
        {
            ProcessXML.RemoveFromXML();
        }

        /// <summary>
        /// One UI thread for every window, as in the program, where Create's completion comes back
        /// to the thread that started it.
        /// </summary>
        private static Control uiThread;

        public MainWindow()
        {
            if (uiThread == null)
            {
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    uiThread = new Control();
                    uiThread.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            var shown = new ManualResetEvent(false);
            uiThread.Invoke((Action)(() =>
            {
                Form = new FormMain();
                Form.Shown += (s, e) => shown.Set();
                Form.Show();
            }));
            Assert(shown.WaitOne(TimeSpan.FromSeconds(30)), "FormMain did not open");
        }

        public T Control<T>(string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void Click(string button)
        {
            Form.BeginInvoke((Action)(() => Control<Button>(button).PerformClick()));
        }

        /// <summary>
        /// Waits for a message box, closes it and gives its caption and text ("Error Message" is
        /// the caption of ShowErrorMessage); null when none came in time.
        /// </summary>
        public string[] WaitForMessage(int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                string[] message = Get(() =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open != Form && open.GetType().Name.Contains("MessageBox"))
                        {
                            var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            string[] found = { open.Text, text == null ? "" : (string)text.GetValue(open) };
                            open.Close();
                            return found;
                        }
                    }
                    return null;
                });
                if (message != null)
                {
                    return message;
                }
                Thread.Sleep(200);
            }
            return null;
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                throw new Exception(message);
            }
        }

        public void Dispose()
        {
            Form.Invoke((Action)(() => Form.Close()));
        }
    }
}
