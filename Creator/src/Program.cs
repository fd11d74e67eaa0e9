/*
 * Entry point that starts the Windows Forms message loop with FormMain as the main window.
 */
using System;
using System.Windows.Forms;

namespace Creator
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
