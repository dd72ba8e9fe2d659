/*
 * Runs the sync service and holds its configuration in static fields that other classes read
 * directly. OnStart hands the work to a background thread running Start. Start opens the web
 * service, loads settings.config from the app root, copies its values into the statics through
 * RefreshSettings, and launches the download and upload threads. It then polls every two seconds
 * until shutdown is flagged. OnStop only sets that flag, and Start ends the process itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.ServiceProcess;
using AlsaNix.Configuration;
using AlsaNix.Threads;
using VALNERA.Logging;
using AlsaNix.WebService;

namespace AlsaNix {
    public class MainService : ServiceBase {
        private IContainer components = null;

        /// <summary>
        /// Null until Start creates it; RefreshSettings and UpdateSetting both dereference it.
        /// </summary>
        public static AppSettings settings = null;

        public static bool updating = false;
        public static string lpr_mode = "GENETEC";
        public static string lorleno_url = null;
        public static string lorleno_api_key = null;
        public static int purge_days = 0;
        public static bool file_plugin = false;

        public static string hits_reads_directory = null;
        public static string hits_reads_backup_directory = null;
        public static string hits_reads_error_directory = null;

        public static string export_dir = null;

        public static bool process_reads = false;
        public static bool process_read_images = false;
        public static bool process_hits = false;
        public static bool process_occupancy = false;
        public static int num_occupancies_to_send = 0;

        public static DateTime? sleep_start_time = null;
        public static DateTime? sleep_end_time = null;

        public static string ignore_camera = null;

        public static DateTime? last_sync = null;
        public static DateTime? last_full_sync = null;

        /// <summary>
        /// These are exact, case-sensitive comparisons, so a configured "genetec" matches neither
        /// mode.
        /// </summary>
        public static bool GenetecMode { get { return (lpr_mode == "GENETEC"); } }
        public static bool SenSenMode { get { return (lpr_mode == "SENSEN"); } }

        public MainService() {
            InitializeComponent();
        }

        protected override void OnStart(string[] args) {
            SOLRAZOMessage.Throw(@"Starting LORLENO LPR Sync Service");
            // The work runs on its own thread so OnStart returns at once to the service
            // controller; IsBackground keeps this thread from holding the process open.
            Thread thread = new Thread(Start) { IsBackground = true };
            thread.Start();
        }

        protected override void OnStop() {
            // Only raises the shared flag; the polling loop in Start sees it within about two
            // seconds and exits the process.
            VALNERA.AppInfo.ShuttingDown = true;
        }

        public void Start() {
            try {
                // The web service opens before settings are loaded, so a request arriving in
                // between sees the field initialisers above.
                WebService.WebService.WCFWebServices.Start();

                settings = new AppSettings(new FileInfo(Path.Combine(VALNERA.AppInfo.AppRoot.FullName, "settings.config")));
                RefreshSettings();

                DownloadThread dt = new DownloadThread();
                dt.Start();

                UploadThread ut = new UploadThread();
                ut.Start();

                while (!VALNERA.AppInfo.ShuttingDown) {
                    Thread.Sleep(2000);
                }
            } catch(Exception ex) {
                // After a failure control falls through to Environment.Exit, which reports 1
                // unless shutdown had already been flagged.
                SOLRAZOError.Throw(@"Unknown Error", ex);
            }

            // A stop asked for ends with 0, a failure with 1.
            Environment.Exit(VALNERA.AppInfo.ShuttingDown ? 0 : 1);
        }

        public void RefreshSettings() {
            lpr_mode = settings.GetSetting(@"lpr_mode", @"GENETEC");
            lorleno_url = settings.GetSetting(@"lorleno_server_url", null);
            lorleno_api_key = settings.GetSetting(@"lorleno_server_api_key", null);
            purge_days = settings.GetSetting(@"purge_days", 5);

            hits_reads_directory = settings.GetSetting(@"hits_reads_directory", @"C:\AutoVu\Export");
            // Adds a trailing backslash so that plain concatenation builds the subfolders, e.g.
            // C:\AutoVu\Export becomes C:\AutoVu\Export\ and the backup folder becomes
            // C:\AutoVu\Export\Backup\.
            if (!hits_reads_directory.EndsWith(@"\")) hits_reads_directory += @"\";
            hits_reads_backup_directory = hits_reads_directory + @"Backup\";
            hits_reads_error_directory = hits_reads_directory + @"Error\";

            export_dir = settings.GetSetting(@"export_directory", @"C:\AutoVu\Import");
            if (!export_dir.EndsWith(@"\")) export_dir += @"\";
            
            process_reads = settings.GetSetting(@"process_reads", true);
            process_read_images = settings.GetSetting(@"process_read_images", true);
            process_hits = settings.GetSetting(@"process_hits", true);
            process_occupancy = settings.GetSetting(@"process_occupancy", true);
            num_occupancies_to_send = settings.GetSetting(@"num_occupancies_to_send", 15);

            // DateTime.Parse on a time-only string yields that time on the current date, so
            // "23:00" becomes 23:00 on the day of the last refresh; a malformed value throws here.
            sleep_start_time = DateTime.Parse(settings.GetSetting(@"sleep_start_time", @"23:00"));
            sleep_end_time = DateTime.Parse(settings.GetSetting(@"sleep_end_time", @"5:00"));
            
            ignore_camera = settings.GetSetting(@"ignore_camera", null);
            file_plugin = settings.GetSetting(@"file_plugin", false);

        }

        /// <summary>
        /// The raw string is saved before the reload, so a value that fails to parse in
        /// RefreshSettings is already persisted when the exception is raised.
        /// </summary>
        public void UpdateSetting(string name, string value) {
            settings.SaveSetting(name, value);
            RefreshSettings();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
            this.ServiceName = "LORLENO LPR Sync";
        }
    }
}
