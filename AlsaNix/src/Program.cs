/*
 * Entry point that either acts as a command-line controller or runs the service. Each /start,
 * /stop or /restart argument shells out to NET to start or stop a Windows service and waits for
 * the command to finish. If any such argument was seen, the process closes its log and returns
 * without running a service. Otherwise it hands a new MainService to ServiceBase.Run.
 */
using System.Diagnostics;
using System.Net;
using System.ServiceProcess;
using VALNERA;
using VALNERA.Logging;

namespace AlsaNix {
    static class Program {
        /// <summary>
        /// Started first in Main so that the argument handling below can already be logged.
        /// </summary>
        private static LogFile log_file = new LogFile();
        public static LogFile LogFile { get { return log_file; } }

        /// <summary>
        /// Web service handlers reach settings updates through this instance.
        /// </summary>
        public static MainService main_service = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args) {
            log_file.Start();

            // Forces TLS 1.2 for outgoing HTTPS through ServicePointManager, before any worker
            // thread makes a request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            main_service = new MainService();

            bool bg_process = false;
            // Arguments are handled in order, so "/stop /start" stops and then starts; any other
            // argument is only logged.
            foreach(string arg in args) {
                VALNERA.Logging.SOLRAZOMessage.Throw("Processing command line argument: " + arg);
                switch(arg) {
                    case "/start":
                        Process pstart = new Process();
                        pstart.StartInfo = new ProcessStartInfo(@"NET");
                        pstart.StartInfo.Arguments = @"START AIMSSERVER";
                        VALNERA.Logging.SOLRAZOMessage.Throw("Running: " + pstart.StartInfo.FileName + " " + pstart.StartInfo.Arguments);
                        pstart.Start();
                        pstart.WaitForExit();
                        bg_process = true;
                        break;
                    case "/stop":
                        Process p = new Process();
                        p.StartInfo = new ProcessStartInfo(@"NET");
                        p.StartInfo.Arguments = @"STOP AIMSSERVER";
                        VALNERA.Logging.SOLRAZOMessage.Throw("Running: " + p.StartInfo.FileName + " " + p.StartInfo.Arguments);
                        p.Start();
                        p.WaitForExit();
                        bg_process = true;
                        break;
                    case "/restart":
                        Process pstop = new Process();
                        pstop.StartInfo = new ProcessStartInfo(@"NET");
                        pstop.StartInfo.Arguments = @"STOP AIMSSERVER";
                        VALNERA.Logging.SOLRAZOMessage.Throw("Running: " + pstop.StartInfo.FileName + " " + pstop.StartInfo.Arguments);
                        pstop.Start();
                        pstop.WaitForExit();

                        // Reuses the same Process object with a fresh StartInfo for the second
                        // command, after the first has exited.
                        pstop.StartInfo = new ProcessStartInfo(@"NET");
                        pstop.StartInfo.Arguments = @"START AIMSSERVER";
                        VALNERA.Logging.SOLRAZOMessage.Throw("Running: " + pstop.StartInfo.FileName + " " + pstop.StartInfo.Arguments);
                        pstop.Start();
                        pstop.WaitForExit();
                        bg_process = true;
                        break;
                }
            }

            if(bg_process) {
                VALNERA.AppInfo.ShuttingDown = true;
                log_file.Close();
                return;
            }
            
            // Blocks until the service control manager stops the service.
            ServiceBase.Run(new ServiceBase[] { new MainService() });
        }
    }
}
