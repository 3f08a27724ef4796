namespace SyroNor.DirectoryMonitor
{
    using System;
    using System.Windows.Forms;
    using SyroNor.Core.Logging;

    /// <summary>
    /// The start program: opens the main window, which watches the folders and hosts the plugins.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A fault in a plugin's handler is logged instead of ending the program.
            Application.ThreadException += (s, e) => Log.Error(e.Exception, "Unhandled exception on the UI thread");

            using (var mainForm = new MainForm())
            {
                Application.Run(mainForm);
            }
        }
    }
}
