/*
 * Implements the status and configuration web service. Status queries scan the export directory
 * and the subfolders of the backup directory. They tell reads from hits by whether a file path
 * contains "Read", and compare LastWriteTime either with today's midnight or between files.
 * Setting queries read the statics on MainService, while updates go through the MainService
 * instance on Program, which saves the value and reloads every static. Sync times come from
 * DownloadThread, and the log calls read the application's logs directory.
 */
using VALNERA;
using VALNERA.Logging;
using AlsaNix.Data;
using AlsaNix.Threads;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace AlsaNix.WebService {
    /// <summary>
    /// PerCall gives each request a new instance; the class keeps no instance state, and all shared
    /// values live in static fields.
    /// </summary>
    [ServiceBehavior(Name = @"LPRSync", Namespace = @"http://vendor.example/schemas/lprsync_ws", InstanceContextMode = InstanceContextMode.PerCall)]
    class LPRSync : ILPRSync {
        public bool Status() {
            return true;
        }

        public LPRFileInfo[] GetFileStatuses() {
            List<LPRFileInfo> list = new List<LPRFileInfo>();

            // Only the top level of the export directory is listed; if that directory is missing,
            // GetFiles throws outside the per-file try.
            string[] dirs = new string[] { MainService.export_dir };

            foreach (string dir in dirs) {
                string[] files = Directory.GetFiles(dir);
                foreach (string file in files) {
                    try {
                        FileInfo fi = new FileInfo(file);

                        string name = fi.Name;
                        // Counts lines by streaming the file; a file that cannot be read, for
                        // example while it is locked, is skipped by the empty catch and does not
                        // fail the whole listing.
                        int lines = File.ReadLines(fi.FullName).Count();
                        DateTime last_modified = fi.LastWriteTime.ToLocalTime();

                        list.Add(new LPRFileInfo(name, lines, last_modified));
                    } catch (Exception) { }
                }
            }

            // Return our list
            return list.ToArray();
        }

        public int GetNumReads() {
            int num = 0;

            // Get all subdirectories
            List<string> files = new List<string>();
            // Only files one level below the backup directory are collected; files placed directly
            // in it are not counted.
            foreach (string dir in Directory.GetDirectories(MainService.hits_reads_backup_directory)) {
                if (Directory.Exists(dir)) {
                    files.AddRange(Directory.GetFiles(dir));
                }
            }

            if (files.Count > 0) {
                // A read is any path containing "Read" (case-sensitive, folder names included)
                // that was written after midnight today; a file written at 00:05 counts, one
                // written at 23:59 yesterday does not.
                num = files.Where(x => x.Contains(@"Read") && (new FileInfo(x).LastWriteTime > DateTime.Now.Date)).Count();
            }

            return num;
        }

        public DateTime? GetLastRead() {
            string last_read = null;

            // Get all subdirectories
            List<string> files = new List<string>();
            foreach (string dir in Directory.GetDirectories(MainService.hits_reads_backup_directory)) {
                if (Directory.Exists(dir)) {
                    files.AddRange(Directory.GetFiles(dir));
                }
            }

            if (files.Count > 0) {
                // Sorts by LastWriteTime descending and takes the first path containing "Read";
                // with no match the method returns null.
                if (files.OrderByDescending(x => new FileInfo(x).LastWriteTime).Where(x => x.Contains(@"Read")).Count() > 0) {
                    last_read = files.OrderByDescending(x => new FileInfo(x).LastWriteTime).Where(x => x.Contains(@"Read")).First();
                }
            }

            if (String.IsNullOrEmpty(last_read)) return null;
            return new FileInfo(last_read).LastWriteTime;
        }

        public int GetNumHits() {
            int num = 0;

            // Get all subdirectories
            List<string> files = new List<string>();
            foreach (string dir in Directory.GetDirectories(MainService.hits_reads_backup_directory)) {
                if (Directory.Exists(dir)) {
                    files.AddRange(Directory.GetFiles(dir));
                }
            }

            if (files.Count > 0) {
                // Hits are the complement of reads: every collected path without "Read" that was
                // written after midnight today.
                num = files.Where(x => (!x.Contains(@"Read")) && (new FileInfo(x).LastWriteTime > DateTime.Now.Date)).Count();
            }

            return num;
        }

        public DateTime? GetLastHit() {
            string last_hit = null;

            // Get all subdirectories
            List<string> files = new List<string>();
            foreach (string dir in Directory.GetDirectories(MainService.hits_reads_backup_directory)) {
                if (Directory.Exists(dir)) {
                    files.AddRange(Directory.GetFiles(dir));
                }
            }

            if (files.Count > 0) {
                // Same newest-file search as GetLastRead, limited to paths without "Read".
                if (files.OrderByDescending(x => new FileInfo(x).LastWriteTime).Where(x => !x.Contains(@"Read")).Count() > 0) {
                    last_hit = files.OrderByDescending(x => new FileInfo(x).LastWriteTime).Where(x => !x.Contains(@"Read")).First();
                }
            }

            if (String.IsNullOrEmpty(last_hit)) return null;
            return new FileInfo(last_hit).LastWriteTime;
        }

        public DateTime? GetLastFullSync() {
            // Null until DownloadThread records a full sync, and again after ForceFullSync.
            return DownloadThread.last_full_sync;
        }

        public DateTime? GetLastSync() {
            return DownloadThread.last_sync;
        }

        /// <summary>
        /// Reports the in-memory values, so hits_reads_directory carries the trailing backslash
        /// that RefreshSettings adds; the backup and error folders and file_plugin are not listed.
        /// </summary>
        public Setting[] GetSettings() {
            return new List<Setting>() {
                new Setting(@"lpr_mode", MainService.lpr_mode),
                new Setting(@"lorleno_server_url", MainService.lorleno_url),
                new Setting(@"lorleno_server_api_key", MainService.lorleno_api_key),
                new Setting(@"purge_days", MainService.purge_days),
                new Setting(@"hits_reads_directory", MainService.hits_reads_directory),
                new Setting(@"export_directory", MainService.export_dir),
                new Setting(@"process_reads", MainService.process_reads),
                new Setting(@"process_read_images", MainService.process_read_images),
                new Setting(@"process_hits", MainService.process_hits),
                new Setting(@"process_occupancy", MainService.process_occupancy),
                new Setting(@"num_occupancies_to_send", MainService.num_occupancies_to_send),
                new Setting(@"sleep_start_time", MainService.sleep_start_time.Value.ToLocalTime()),
                new Setting(@"sleep_end_time", MainService.sleep_end_time.Value.ToLocalTime()),
                new Setting(@"ignore_camera", MainService.ignore_camera)
            }.ToArray();
        }

        /// <summary>
        /// Names outside the listed cases are ignored, yet true is returned every time. Sleep times
        /// are normalised to 24-hour HH:mm before saving, e.g. "11:30 PM" is stored as "23:30"; an
        /// unparsable time throws before anything is saved.
        /// </summary>
        public bool UpdateSetting(string setting, string value) {
            switch (setting) {
                case "lpr_mode":
                case "lorleno_server_url":
                case "lorleno_server_api_key":
                case "purge_days":
                case "hits_reads_directory":
                case "export_directory":
                case "ignore_camera":
                    Program.main_service.UpdateSetting(setting, value);
                    break;
                case "process_reads":
                case "process_read_images":
                case "process_hits":
                case "process_occupancy":
                case "num_occupancies_to_send":
                    Program.main_service.UpdateSetting(setting, value);
                    break;
                case "sleep_start_time":
                case "sleep_end_time":
                    Program.main_service.UpdateSetting(setting, DateTime.Parse(value).ToString(@"HH:mm"));
                    break;
            }
            return true;
        }

        public bool ForceFullSync() {
            // Returns as soon as the timestamp is cleared; it does not wait for a sync to run.
            DownloadThread.last_full_sync = null;
            return true;
        }

        public string[] GetLogFileListing() {
            string[] files = Directory.GetFiles(AppInfo.Logs.FullName);
            if (files == null || files.Length == 0) {
                return null;
            }

            // Reverses the order GetFiles returned; an empty directory yields null, not an empty
            // array.
            return files.Reverse().ToArray();
        }

        public string GetLogFileContent(string filename) {
            // The separator is appended so that the prefix check below cannot match a sibling
            // folder whose name only starts with the same text, such as Logs2 against Logs.
            string logs_dir = Path.GetFullPath(AppInfo.Logs.FullName);
            if (!logs_dir.EndsWith(Path.DirectorySeparatorChar.ToString())) logs_dir += Path.DirectorySeparatorChar;

            // GetFullPath resolves ".." segments, so "..\settings.config" ends up outside the logs
            // folder and is rejected; an absolute filename replaces logs_dir in Combine and is
            // caught by the same check.
            string full_path = Path.GetFullPath(Path.Combine(logs_dir, filename));
            if (!full_path.StartsWith(logs_dir, StringComparison.OrdinalIgnoreCase)) {
                throw new UnauthorizedAccessException(@"The requested file is not a log file");
            }

            return File.ReadAllText(full_path);
        }
    }
}
