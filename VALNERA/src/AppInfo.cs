/*
 * Exposes process-wide application facts: a shutdown flag that any thread can set or read under a
 * lock, the entry assembly's name, the base directory, and a per-application log folder built from
 * both.
 */
using System;
using System.Reflection;
using System.IO;

namespace VALNERA
{
    public class AppInfo
    {
        private static bool shutting_down = false;
        private static object shutting_down_lock = new object();

        public static bool ShuttingDown
        {
            get
            {
                lock (shutting_down_lock)
                {
                    return shutting_down;
                }
            }

            set
            {
                lock (shutting_down_lock)
                {
                    shutting_down = value;
                }
            }
        }

        public static string AppName
        {
            get { return Assembly.GetEntryAssembly().GetName().Name; }
        }

        public static DirectoryInfo AppRoot
        {
            get { return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); }
        }

        public static DirectoryInfo Logs
        {
            get
            {
                DirectoryInfo logs = new DirectoryInfo(Path.Combine(AppRoot.FullName, "Logs", AppName));
                // Create runs on every read and does nothing if the folder exists, so callers
                // always get an existing folder such as <base>\Logs\<AppName>.
                logs.Create();
                return logs;
            }
        }
    }
}
