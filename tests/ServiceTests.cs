/*
 * Integration tests of the status web service. A collection fixture points the static MainService
 * settings at a folder of its own, sets Program.main_service, creates the backup and export
 * folders and starts the web services; the tests then call endpoints through TestSupport.Get.
 * Because every test shares the one fixture, counters are compared as differences and changed
 * settings are put back. When the collection ends, the fixture stops the web services and closes
 * the log file.
 */
using System;
using System.IO;
using AlsaNix;
using AlsaNix.Configuration;
using AlsaNix.Threads;
using VALNERA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The status web service as MainService.Start opens it, over settings in a folder of its own.
    /// </summary>
    public class StatusServiceFixture : IDisposable
    {
        public readonly string Folder = TestSupport.NewFolder();
        public readonly string SettingsFile;

        public StatusServiceFixture()
        {
            SettingsFile = Path.Combine(Folder, "settings.config");
            // Settings and directories are static, so they must be in place before
            // WCFWebServices.Start serves requests that read them.
            MainService.settings = TestSupport.ShippedSettings(Folder);
            Program.main_service = new MainService();
            Program.main_service.RefreshSettings();
            // Created up front because the status endpoints read these folders.
            Directory.CreateDirectory(MainService.hits_reads_backup_directory);
            Directory.CreateDirectory(MainService.export_dir);
            AlsaNix.WebService.WebService.WCFWebServices.Start();
        }

        public void Dispose()
        {
            AlsaNix.WebService.WebService.WCFWebServices.Stop();
            Program.LogFile.Close();
        }
    }

    /// <summary>
    /// xUnit builds one StatusServiceFixture for all test classes in this collection and runs their
    /// tests one at a time, so they share one running service.
    /// </summary>
    [CollectionDefinition("status service")]
    public class StatusServiceCollection : ICollectionFixture<StatusServiceFixture> { }

    [Collection("status service")]
    public class StatusServiceTests
    {
        private readonly StatusServiceFixture service;

        public StatusServiceTests(StatusServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void StatusCountsDatesAndFiles()
        {
            // The counts are read first and compared as differences, since other tests in the
            // collection may have left files behind.
            int reads = int.Parse(TestSupport.Get("GetNumReads")), hits = int.Parse(TestSupport.Get("GetNumHits"));
            string today = Path.Combine(service.Folder, "Hits", "Backup", DateTime.Now.ToString("yyyy-MM-dd"));
            Directory.CreateDirectory(today);
            // Files are counted by name: the expected changes are one read for the Read file and
            // two hits for the Hotlist and PermitHit files in today's dated backup folder.
            File.WriteAllText(Path.Combine(today, "120000_Read_1.xml"), "<Read/>");
            File.WriteAllText(Path.Combine(today, "120001_Hotlist_1.xml"), "<Hotlist/>");
            File.WriteAllText(Path.Combine(today, "120002_PermitHit_1.xml"), "<PermitHit/>");
            // Three lines give record_count 3 in GetFileStatuses.
            File.WriteAllLines(Path.Combine(service.Folder, "Export", "ZONE1.txt"), new[] { "a", "b", "c" });
            DownloadThread.last_sync = new DateTime(2026, 1, 2, 3, 4, 5);
            DownloadThread.last_full_sync = DownloadThread.last_sync;

            Assert.Equal("true", TestSupport.Get("Status"));
            Assert.Equal(reads + 1, int.Parse(TestSupport.Get("GetNumReads")));
            Assert.Equal(hits + 2, int.Parse(TestSupport.Get("GetNumHits")));
            Assert.StartsWith("\"\\/Date(", TestSupport.Get("GetLastRead"));
            Assert.StartsWith("\"\\/Date(", TestSupport.Get("GetLastHit"));
            // WCF JSON dates are milliseconds since the Unix epoch in UTC, so last_sync is
            // converted to UTC before the difference; StartsWith leaves room for a time-zone
            // offset after the number.
            long ms = (long)(DownloadThread.last_sync.Value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            Assert.StartsWith("\"\\/Date(" + ms, TestSupport.Get("GetLastSync"));
            Assert.Contains("{\"last_modify_date\":", TestSupport.Get("GetFileStatuses"));
            Assert.Contains("\"name\":\"ZONE1.txt\",\"record_count\":3", TestSupport.Get("GetFileStatuses"));

            // ForceFullSync clears last_full_sync, which then serializes as null.
            Assert.Equal("true", TestSupport.Get("ForceFullSync"));
            Assert.Null(DownloadThread.last_full_sync);
            Assert.Equal("null", TestSupport.Get("GetLastFullSync"));
        }

        [Fact]
        public void LogFilesAreListedAndReadOnlyInsideTheLogsFolder()
        {
            // The log is written in the background, so the test waits for a file to appear before
            // asking for the listing.
            Assert.True(TestSupport.WaitFor(() => Directory.GetFiles(AppInfo.Logs.FullName).Length > 0));
            string listing = TestSupport.Get("GetLogFileListing");
            string log = Path.GetFileName(Directory.GetFiles(AppInfo.Logs.FullName)[0]);
            Assert.Contains(log, listing);

            Assert.True(TestSupport.WaitFor(() => TestSupport.Get("GetLogFileContent?filename=" + log).Contains("Log file started")));
            File.WriteAllText(Path.Combine(service.Folder, "secret.txt"), "secret");
            // Both an absolute path outside the logs folder and a relative climb to
            // settings.config must get an answer starting with HTTP instead of the file's text.
            Assert.StartsWith("HTTP ", TestSupport.Get("GetLogFileContent?filename=" + Uri.EscapeDataString(Path.Combine(service.Folder, "secret.txt"))));
            string refused = TestSupport.Get("GetLogFileContent?filename=..%2F..%2Fsettings.config");
            Assert.StartsWith("HTTP ", refused);
            // The caller is not shown the exception's details.
            Assert.DoesNotContain("StackTrace", refused);
        }

        [Fact]
        public void SettingsAreListedAndUpdatesReachSettingsConfig()
        {
            string settings = TestSupport.Get("GetSettings");
            // purge_days is listed as a JSON number and lpr_mode as a string, so GetSettings keeps
            // each value's type.
            Assert.Contains("{\"name\":\"lpr_mode\",\"value\":\"GENETEC\"}", settings);
            Assert.Contains("{\"name\":\"purge_days\",\"value\":5}", settings);

            Assert.Equal("true", TestSupport.Get("UpdateSetting?setting=purge_days&value=9"));
            // The time arrives URL-encoded as 10:30 PM and is expected in settings.config as
            // 22:30, in 24-hour form.
            Assert.Equal("true", TestSupport.Get("UpdateSetting?setting=sleep_start_time&value=10:30%20PM"));
            Assert.Equal("true", TestSupport.Get("UpdateSetting?setting=process_reads&value=False"));
            Assert.Equal(9, MainService.purge_days);
            Assert.False(MainService.process_reads);
            Assert.Equal(new TimeSpan(22, 30, 0), MainService.sleep_start_time.Value.TimeOfDay);

            // Reading settings.config afresh proves UpdateSetting wrote to disk as well as
            // updating the static fields.
            var saved = new AppSettings(new FileInfo(service.SettingsFile));
            Assert.Equal(9, saved.GetSetting("purge_days", 0));
            Assert.Equal("22:30", saved.GetSetting("sleep_start_time", ""));
            Assert.False(saved.GetSetting("process_reads", true));
            // Puts the three settings back directly, since later tests in the collection share
            // this fixture.
            Program.main_service.UpdateSetting("process_reads", "True");
            Program.main_service.UpdateSetting("purge_days", "5");
            Program.main_service.UpdateSetting("sleep_start_time", "00:00");
        }
    }
}
