/*
 * Integration tests of the download and upload threads against a local server that the fixture
 * starts on a fixed port. The server serves the lines of data.txt and writes a line to record.txt
 * for each call it receives, so tests append to DataFile to drive downloads and read Record to see
 * what was uploaded. Downloads land as files in the Export folder. Uploads start when a file is
 * dropped into Hits, and each handled file ends up in a dated Backup or Error folder. Static
 * MainService switches choose the mode and what is sent, so each test sets the ones it needs and
 * restores them.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using AlsaNix;
using AlsaNix.Threads;
using VALNERA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The service's download and upload threads, as MainService.Start starts them, against the
    /// LORLENO server stand-in on this machine.
    /// </summary>
    public class SyncFixture : IDisposable
    {
        /// <summary>
        /// The key the server is started with; the same value is saved as lorleno_server_api_key so
        /// the threads send what the server expects.
        /// </summary>
        public const string API_KEY = "sync-test-key";

        public readonly string Folder = TestSupport.NewFolder();
        public readonly string DataFile;
        public readonly string RecordFile;
        public readonly string Hits;
        public readonly string Export;
        private readonly ServiceHost server;

        public SyncFixture()
        {
            DataFile = Path.Combine(Folder, "data.txt");
            RecordFile = Path.Combine(Folder, "record.txt");
            Hits = Path.Combine(Folder, "Hits");
            Export = Path.Combine(Folder, "Export");
            // A copy, so the lines the tests append never touch sample-data.txt in the build
            // output.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.txt"), DataFile);
            server = LorlenoServer.LorlenoServer.Start("http://localhost:14210/LPR", API_KEY, DataFile, RecordFile);

            MainService.settings = TestSupport.ShippedSettings(Folder);
            // Saved after ShippedSettings so that RefreshSettings picks up the local server's
            // address and key.
            MainService.settings.SaveSetting("lorleno_server_url", "http://localhost:14210/LPR");
            MainService.settings.SaveSetting("lorleno_server_api_key", API_KEY);
            new MainService().RefreshSettings();
            // Created before the threads start, since handled files are moved into dated folders
            // under it.
            Directory.CreateDirectory(MainService.hits_reads_backup_directory);

            // Both threads start once for the whole collection and keep running between tests;
            // they stop only after Dispose sets AppInfo.ShuttingDown.
            new DownloadThread().Start();
            new UploadThread().Start();
        }

        public string Record
        {
            // Read through TestSupport.ReadShared because the server may hold the file open;
            // before the first call there is no file and the record is empty.
            get { return File.Exists(RecordFile) ? TestSupport.ReadShared(RecordFile) : string.Empty; }
        }

        public string Today(string kind)
        {
            // The folder Hits/<kind>/<yyyy-MM-dd> for the current day, where that day's handled
            // files are expected.
            return Path.Combine(Hits, kind, DateTime.Now.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Drops a file into the hits folder; it is sent once its last write is two seconds old.
        /// </summary>
        public void Drop(string name, string content)
        {
            File.WriteAllText(Path.Combine(Hits, name), content);
        }

        public bool WaitForUpload()
        {
            // The upload thread takes every file out of Hits, so an empty folder means all dropped
            // files were handled; the wait is at most 60 seconds.
            return TestSupport.WaitFor(() => Directory.GetFiles(Hits).Length == 0, 60);
        }

        /// <summary>
        /// The threads end at the end of their sleep, the download thread's 30 s after its last
        /// pass. One still asleep when the process ends is aborted into its error pause, and the
        /// process waits for that.
        /// </summary>
        public void Dispose()
        {
            AppInfo.ShuttingDown = true;
            // With last_sync at 10:00:00 the wait runs until 10:00:32, the 30 s sleep plus 2 s of
            // margin; with no sync yet it is 32 s from now. Only then is the server closed.
            DateTime threads_ended = (DownloadThread.last_sync ?? DateTime.Now).AddSeconds(32);
            if (threads_ended > DateTime.Now)
                System.Threading.Thread.Sleep(threads_ended - DateTime.Now);
            server.Close();
        }
    }

    [CollectionDefinition("sync")]
    public class SyncCollection : ICollectionFixture<SyncFixture> { }

    [Collection("sync")]
    public class SyncTests
    {
        private readonly SyncFixture sync;

        public SyncTests(SyncFixture sync)
        {
            this.sync = sync;
        }

        private string ExportFile(string name)
        {
            string path = Path.Combine(sync.Export, name);
            // A missing file reads as empty, so WaitFor can poll before the first sync writes it.
            return File.Exists(path) ? TestSupport.ReadShared(path) : string.Empty;
        }

        [Fact]
        public void FullSyncIncrementalSyncAndForcedFullSyncWriteTheExportFiles()
        {
            // The first pass is a full sync that writes one file per zone found in the data.
            Assert.True(TestSupport.WaitFor(() => ExportFile("GARAGE2.txt").Length > 0, 60));
            Assert.Equal(new[] { "GARAGE2.txt", "LOT1.txt", "PL-EAST.txt" }, Directory.GetFiles(sync.Export).Select(Path.GetFileName).OrderBy(n => n));
            // Each data line becomes ZONE;STATE;PLATE;START;END;NUMBER: each date gains "
            // 00:00:00Z", the category field is dropped, and a warning with no number ends after
            // its end date.
            Assert.Equal("LOT1;ON;ABC123;2026-01-01 00:00:00Z;2030-12-31 00:00:00Z;P-100" + Environment.NewLine
                + "LOT1;ON;XYZ789;2026-02-01 00:00:00Z;2030-06-30 00:00:00Z;DAY-7" + Environment.NewLine
                + "LOT1;NY;WARN01;2026-03-01 00:00:00Z;2030-03-01 00:00:00Z" + Environment.NewLine, ExportFile("LOT1.txt"));
            Assert.NotNull(DownloadThread.last_full_sync);

            File.AppendAllLines(sync.DataFile, new[]
            {
                "LOT1;ON;ABC123;2026-06-01;2031-12-31;permit;P-200",
                "PL-EAST;ON;MULTI1;2026-01-01;2032-12-31;permit;E-2",
                "LOT1;NY;WARN01;2020-01-01;2021-01-01;warning;",
                "GARAGE2;QC;NEW777;2026-01-01;2030-12-31;pass;G-77",
                // A plate that begins another plate, and a permit number that ends another, replace
                // only their own lines.
                "LOT1;ON;ABC12;2026-01-01;2030-12-31;permit;P-12",
                "PL-EAST;ON;MULTI1;2026-01-01;2033-12-31;permit;2"
            });
            // 70 seconds leaves room for one 30 s sleep between passes plus the pass itself.
            Assert.True(TestSupport.WaitFor(() => ExportFile("GARAGE2.txt").Contains("NEW777"), 70));
            string lot1 = ExportFile("LOT1.txt");
            Assert.Contains("LOT1;ON;ABC123;2026-06-01 00:00:00Z;2031-12-31 00:00:00Z;P-200", lot1);
            // The newer ABC123 line replaces the old P-100 line, and the WARN01 update leaves no
            // WARN01 line in LOT1.txt.
            Assert.DoesNotContain("P-100", lot1);
            Assert.DoesNotContain("WARN01", lot1);
            string pl_east = ExportFile("PL-EAST.txt");
            // For MULTI1, lines with different permit numbers stay side by side: E-1 is untouched,
            // and E-2 and 2 are both added without overwriting each other.
            Assert.Contains("PL-EAST;ON;MULTI1;2026-01-01 00:00:00Z;2030-12-31 00:00:00Z;E-1", pl_east);
            Assert.Contains("PL-EAST;ON;MULTI1;2026-01-01 00:00:00Z;2032-12-31 00:00:00Z;E-2", pl_east);
            Assert.Contains("PL-EAST;ON;MULTI1;2026-01-01 00:00:00Z;2033-12-31 00:00:00Z;2", pl_east);
            Assert.Contains("LOT1;ON;ABC12;2026-01-01 00:00:00Z;2030-12-31 00:00:00Z;P-12", lot1);
            Assert.DoesNotContain("2030-12-31 00:00:00Z;E-2", pl_east);
            // This pass was incremental: last_sync moved on while last_full_sync stayed at the
            // first pass.
            Assert.True(DownloadThread.last_sync > DownloadThread.last_full_sync);

            // ForceFullSync makes the next pass a full one; in SenSen mode with file_plugin it
            // writes Permits.txt and Warnings.txt.
            MainService.settings.SaveSetting("file_plugin", true);
            new MainService().RefreshSettings();
            MainService.lpr_mode = "SENSEN";
            try
            {
                // Called directly rather than over HTTP; it clears last_full_sync at once, and
                // last_full_sync set again marks the forced full pass.
                Assert.True(new AlsaNix.WebService.LPRSync().ForceFullSync());
                Assert.Null(DownloadThread.last_full_sync);
                Assert.True(TestSupport.WaitFor(() => DownloadThread.last_full_sync != null, 70));
                // With file_plugin on in this mode, the zone files are gone and the export holds
                // only these two files: permits from all zones in one, warnings in the other.
                Assert.Equal(new[] { "Permits.txt", "Warnings.txt" }, Directory.GetFiles(sync.Export).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Contains("LOT1;ON;ABC123;2026-01-01 00:00:00Z;2030-12-31 00:00:00Z;P-100", ExportFile("Permits.txt"));
                Assert.Contains("GARAGE2;QC;GAR555;2026-01-01 00:00:00Z;2030-12-31 00:00:00Z;G-55", ExportFile("Permits.txt"));
                // Warnings.txt keeps both WARN01 lines, unlike LOT1.txt earlier.
                Assert.Equal("LOT1;NY;WARN01;2026-03-01 00:00:00Z;2030-03-01 00:00:00Z" + Environment.NewLine
                    + "LOT1;NY;WARN01;2020-01-01 00:00:00Z;2021-01-01 00:00:00Z" + Environment.NewLine, ExportFile("Warnings.txt"));

                // An update in Permits.txt replaces the lines of its own plate only.
                File.AppendAllLines(sync.DataFile, new[] { "GARAGE2;QC;GAR55;2026-01-01;2031-12-31;permit;G-5" });
                Assert.True(TestSupport.WaitFor(() => ExportFile("Permits.txt").Contains("GAR55;"), 70));
                // GAR555 is still there after GAR55 was added, so a plate matches only on the
                // whole plate, not on a prefix.
                Assert.Contains("GARAGE2;QC;GAR555;2026-01-01 00:00:00Z;2030-12-31 00:00:00Z;G-55", ExportFile("Permits.txt"));
            }
            finally
            {
                // file_plugin was saved to the settings, so it is saved back and reloaded for
                // later tests.
                MainService.settings.SaveSetting("file_plugin", false);
                new MainService().RefreshSettings();
            }
        }

        [Fact]
        public void GenetecFilesOfEachKindAreUploadedAndBackedUp()
        {
            MainService.lpr_mode = "GENETEC";
            var status = new AlsaNix.WebService.LPRSync();
            // Counts before the drop; afterwards they must rise by one read and six hits, one for
            // each file that is not a Read file.
            int reads = status.GetNumReads(), hits = status.GetNumHits();
            string[] names = { "Hotlist_1.xml", "OvertimeHit_1.xml", "PermitHit_1.xml", "SharedPermitHit_1.xml", "InLotViolation_1.xml", "Read_1.xml", "OccupancyExport_1.xml" };
            foreach (string name in names)
                sync.Drop(name, TestSupport.Sample("genetec", name));

            // Each file is backed up exactly once, under a name ending in an underscore and its
            // original name.
            Assert.True(sync.WaitForUpload());
            foreach (string name in names)
                Assert.Single(Directory.GetFiles(sync.Today("Backup"), "*_" + name));
            string record = sync.Record;
            // The user name officer1 arrives as OFFICER1 in the badge; the lines below check each
            // kind's recorded call: hit details, read details, image byte counts and occupancy
            // rows.
            Assert.Contains("CreateHitDetail badge=OFFICER1 guid=hot-1 type=H date=2026-12-13 10:16:00 custom1=Accepted custom2=STOLEN", record);
            Assert.Contains("CreateReadDetail hit=", record);
            Assert.Contains("guid=v-1 plate=ABC123 state=ON zone=LOT1 date=2026-12-13 10:15:30 latitude=43.6532 longitude=-79.3832 vehicle=PATROL 7 user=OFFICER1", record);
            Assert.Contains("guid=over-1 type=O", record);
            Assert.Contains("guid=permit-1 type=P", record);
            Assert.Contains("guid=shared-1 type=S", record);
            Assert.Contains("type=V date=2026-12-13", record);
            Assert.Contains("custom1=Overstay custom2=Two hour limit", record);
            // The standalone read is sent with an empty hit field.
            Assert.Contains("CreateReadDetail hit= guid=v-7 plate=READ77 state=ON zone=GARAGE2", record);
            Assert.Contains("type=VEHICLE_HIT_CONTEXT_IMAGE date=2026-12-13 10:15:30 bytes=10", record);
            Assert.Contains("SendOccupancyData rows=3: LOT1 capacity=100 vehicles=42 violations=3; PL-EAST", record);
            // Four hits are finalized; the shared permit hit was rejected and stays open.
            Assert.Equal(4, record.Split('\n').Count(line => line.Contains("FinalizeHit")));

            Assert.Equal(reads + 1, status.GetNumReads());
            Assert.Equal(hits + 6, status.GetNumHits());

            // A file still being written waits until its last write is two seconds old.
            string read = TestSupport.Sample("genetec", "Read_1.xml").Replace("v-7", "v-74");
            // Writes the file line by line, with a flush and a 300 ms pause after each line, so it
            // keeps growing for several seconds; v-74 must still arrive once it is complete.
            using (var writer = new StreamWriter(Path.Combine(sync.Hits, "Read_4.xml")))
            {
                foreach (string line in read.Split('\n'))
                {
                    writer.Write(line + "\n");
                    writer.Flush();
                    System.Threading.Thread.Sleep(300);
                }
            }
            Assert.True(sync.WaitForUpload());
            Assert.Contains("guid=v-74", sync.Record);
            // GetLastRead and GetLastHit must have moved to within the last minute.
            Assert.True(status.GetLastRead() > DateTime.Now.AddMinutes(-1));
            Assert.True(status.GetLastHit() > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void GenetecSwitchesDecideWhatIsSent()
        {
            MainService.lpr_mode = "GENETEC";
            string before = sync.Record;
            // Image and occupancy sending are switched off, a batch size is set and a camera is
            // ignored; the finally reloads the settings and clears the ignored camera.
            MainService.process_read_images = false;
            MainService.process_occupancy = false;
            MainService.num_occupancies_to_send = 2;
            MainService.ignore_camera = "IGNORED-CAM";
            try
            {
                sync.Drop("Read_2.xml", TestSupport.Sample("genetec", "Read_1.xml").Replace("v-7", "v-70"));
                sync.Drop("OccupancyExport_2.xml", TestSupport.Sample("genetec", "OccupancyExport_1.xml"));
                // The camera name becomes lower-case ignored-cam, which still matches IGNORED-CAM.
                sync.Drop("Hotlist_2.xml", TestSupport.Sample("genetec", "Hotlist_1.xml").Replace("hot-1", "hot-2").Replace("SHARP-1", "ignored-cam"));
                sync.Drop("Broken_2.xml", "<Hotlist><HitID>");
                Assert.True(sync.WaitForUpload());

                // The record only grows, so its tail past the earlier length holds just this
                // test's calls.
                string added = sync.Record.Substring(before.Length);
                Assert.Contains("guid=v-70", added);
                Assert.DoesNotContain("SendLPRImageContent", added);
                Assert.DoesNotContain("SendOccupancyData", added);
                Assert.DoesNotContain("hot-2", added);
                // Every file, the ignored hotlist and the malformed one included, ends in Backup
                // rather than Error.
                foreach (string name in new[] { "Read_2.xml", "OccupancyExport_2.xml", "Hotlist_2.xml", "Broken_2.xml" })
                    Assert.Single(Directory.GetFiles(sync.Today("Backup"), "*_" + name));

                // Occupancy goes out in batches of num_occupancies_to_send: 3 rows as 2 and 1.
                MainService.process_occupancy = true;
                // With reads switched off, v-71 is not sent, though Hits is still emptied.
                MainService.process_reads = false;
                before = sync.Record;
                sync.Drop("OccupancyExport_3.xml", TestSupport.Sample("genetec", "OccupancyExport_1.xml"));
                sync.Drop("Read_3.xml", TestSupport.Sample("genetec", "Read_1.xml").Replace("v-7", "v-71"));
                Assert.True(sync.WaitForUpload());
                added = sync.Record.Substring(before.Length);
                Assert.Contains("SendOccupancyData rows=2: LOT1 capacity=100 vehicles=42 violations=3; PL-EAST", added);
                Assert.Contains("SendOccupancyData rows=1: GARAGE2 capacity=200 vehicles=12 violations=1", added);
                Assert.DoesNotContain("v-71", added);
            }
            finally
            {
                // RefreshSettings reloads the switches from settings; ignore_camera is cleared
                // after it.
                new MainService().RefreshSettings();
                MainService.ignore_camera = null;
            }
        }

        [Fact]
        public void SenSenReadsAndHitsOfEachTypeAreUploaded()
        {
            MainService.lpr_mode = "SENSEN";
            try
            {
                string[] names = { "READ.1.xml", "HIT.HOTLIST.xml", "HIT.PERMIT.xml", "HIT.OVERTIME.xml", "HIT.SHARED_PERMIT.xml", "HIT.VIOLATION.xml" };
                foreach (string name in names)
                    sync.Drop(name, TestSupport.Sample("sensen", name));
                // A read whose guid is not a GUID and a hit file with a .txt extension are the two
                // files that must end in Error.
                sync.Drop("READ.bad.xml", TestSupport.Sample("sensen", "READ.1.xml").Replace("00000000-0000-4000-8000-000000000001", "not-a-guid"));
                sync.Drop("HIT.wrong.txt", TestSupport.Sample("sensen", "HIT.HOTLIST.xml"));

                Assert.True(sync.WaitForUpload());
                foreach (string name in names)
                    Assert.Single(Directory.GetFiles(sync.Today("Backup"), "*_" + name));
                Assert.Single(Directory.GetFiles(sync.Today("Error"), "*_READ.bad.xml"));
                Assert.Single(Directory.GetFiles(sync.Today("Error"), "*_HIT.wrong.txt"));

                string record = sync.Record;
                // These timestamps are UTC and are recorded in local time, so the expected text is
                // built the same way.
                string local = new DateTime(2026, 12, 13, 15, 30, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                Assert.Contains("CreateSenSenRead guid=00000000-0000-4000-8000-000000000001 plate=SEN100 state=ON zone=LOT1 date=" + local
                    + " unit=UNIT-1 user=U-7 plate_image=12 context_image=16 polygon_points=3", record);
                // Each hit is found by its own plate, so a wrong type on one line cannot be hidden
                // by another.
                Assert.Contains("type=H", record.Split('\n').Single(line => line.Contains("plate=HOT200")));
                Assert.Contains("type=P", record.Split('\n').Single(line => line.Contains("plate=PER300")));
                Assert.Contains("action=REJECT accept_reason= reject_reason=Permit found", record);
                // The overtime hit is picked out by its two reads.
                Assert.Contains("type=O", record.Split('\n').Single(line => line.Contains("plate=OVT400") && line.Contains("reads=2")));
                Assert.Contains("permit=SP-9 violation= reads=2", record);
                Assert.Contains("accept_reason=Confirmed reject_reason= permit= violation=V-12 reads=1", record);
                // The bad read is never sent.
                Assert.DoesNotContain("not-a-guid", record);
            }
            finally
            {
                // Restores the mode the other tests set by default.
                MainService.lpr_mode = "GENETEC";
            }
        }
    }
}
