using System;
using System.IO;
using System.Net;
using System.Threading;
using AlsaNix.Configuration;

namespace Tests
{
    static class TestSupport
    {
        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "lprsync-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The shipped settings.config, copied into the folder, with its hits/reads and export
        /// folders moved to Hits and Export there.
        /// </summary>
        public static AppSettings ShippedSettings(string folder)
        {
            string path = Path.Combine(folder, "settings.config");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.config"), path);
            var settings = new AppSettings(new FileInfo(path));
            settings.SaveSetting("hits_reads_directory", Path.Combine(folder, "Hits"));
            settings.SaveSetting("export_directory", Path.Combine(folder, "Export"));
            return settings;
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                try
                {
                    if (condition()) return true;
                }
                catch (Exception)
                {
                    // Not yet: a file still being written, a window still opening.
                }
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// A sample drop file from tests/data.
        /// </summary>
        public static string Sample(string kind, string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", kind, name));
        }

        /// <summary>
        /// Reads a file that another thread may be writing: a plain read would make that write fail.
        /// </summary>
        public static string ReadShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// GET on the status service; an error status gives its code and body as "HTTP nnn body".
        /// </summary>
        public static string Get(string operation)
        {
            try
            {
                using (var client = new WebClient())
                    return client.DownloadString("http://localhost:14100/AlsaNix/json/" + operation);
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return "HTTP " + (int)response.StatusCode + " " + reader.ReadToEnd();
            }
        }
    }
}
