/*
 * Starts the shared log file, then runs the Main window until it closes.
 */
using System;
using System.Windows.Forms;
using VALNERA.Logging;

namespace LORLENO_LPR_Status
{
    static class Program
    {
        private static LogFile log_file = new LogFile();
        public static LogFile LogFile { get { return log_file; } }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log_file.Start();

            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws, so it comes ahead of new
            // Main().
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
