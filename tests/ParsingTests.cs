/*
 * Tests that feed sample export files, edited in place, through GenetecParsing.ParseFile and
 * SenSenParsing.ParseFile and check the parsed objects, then check how AppSettings round-trips
 * values through a settings file and a stream. Each test writes its edited XML to disk with Write,
 * because both parsers take a FileInfo rather than text and the SenSen parser also looks at the
 * file name. Some tests set static MainService fields that other test classes also read, and those
 * tests put them back in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using AlsaNix;
using AlsaNix.Configuration;
using AlsaNix.Data.Genetec;
using AlsaNix.LPR;
using AlsaNix.Parsing;
using Xunit;

namespace Tests
{
    public class ParsingTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so this initializer runs once
        /// per test and each test's files go into the folder it returns.
        /// </summary>
        private readonly string folder = TestSupport.NewFolder();

        /// <summary>
        /// Saves content under the given name in this test's folder and returns it as a FileInfo,
        /// the form both ParseFile methods take.
        /// </summary>
        private FileInfo Write(string name, string content)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return new FileInfo(path);
        }

        [Fact]
        public void GenetecViolationTypeAndFieldLimits()
        {
            // 250 characters long, so the expected Custom2 shows the value cut to its first 200
            // characters.
            string rule = new string('R', 250);
            FileInfo file = Write("InLotViolation.xml", TestSupport.Sample("genetec", "InLotViolation_1.xml").Replace("Two hour limit", rule));

            // The same violation file gives hit type H when the second argument is 1 or null and V
            // when it is 2.
            var v1 = (VehicleHitInfo)GenetecParsing.ParseFile(file, 1);
            var v2 = (VehicleHitInfo)GenetecParsing.ParseFile(file, 2);
            Assert.Equal("H", v1.hittype);
            Assert.Equal("H", ((VehicleHitInfo)GenetecParsing.ParseFile(file, null)).hittype);
            Assert.Equal("V", v2.hittype);
            Assert.Equal(rule.Substring(0, 200), v2.Custom2);
            Assert.Equal("Overstay", v2.Custom1);
            Assert.Equal("GARAGE2", v2.reads[0].zoneName);
            Assert.Equal(new[] { "VEHICLE_HIT_PLATE_IMAGE" }, v2.reads[0].attachments.Select(a => a.attachment_type));
            // The violation read's time is expected as the UTC instant converted to local time,
            // whereas the Read file's readDate below is compared with an unconverted DateTime.
            Assert.Equal(new DateTimeOffset(2026, 12, 13, 12, 0, 0, TimeSpan.Zero).LocalDateTime, v2.reads[0].readDate);
            // Two parses of one unchanged file must still yield different guid values.
            Assert.NotEqual(v1.guid, v2.guid);

            // The edits exercise fallbacks: a patroller name over 25 characters, no UserName, and
            // degree-minute-second coordinates in place of decimal ones, the longitude with a
            // stray leading character.
            string read_xml = TestSupport.Sample("genetec", "Read_1.xml")
                .Replace("Patrol 7", "A patroller name longer than twenty-five")
                .Replace("<UserName>officer1</UserName>", string.Empty)
                .Replace("<Latitude>43.6532</Latitude>", "<LatitudeDMS>S45 30 36</LatitudeDMS>")
                .Replace("<Longitude>-79.3832</Longitude>", "<LongitudeDMS>x-73 30 0</LongitudeDMS>");
            var read = (VehicleHitReadInfo)GenetecParsing.ParseFile(Write("Read.xml", read_xml), 2);
            // The name is cut to its first 25 characters and upper-cased.
            Assert.Equal("A PATROLLER NAME LONGER T", read.vehiclename);
            // With UserName removed the username comes out as SHARP-1, the same value the
            // ignore_camera check in GenetecFilesThatDoNotParseGiveNull matches.
            Assert.Equal("SHARP-1", read.username);
            // S45 30 36 is 45 + 30/60 + 36/3600 = 45.51, negated for south; the longitude's own
            // minus sign gives -(73 + 30/60) = -73.5.
            Assert.Equal(-45.51m, read.gpsY);
            Assert.Equal(-73.5m, read.gpsX);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 15, 30), read.readDate);
            Assert.Equal(new[] { "VEHICLE_HIT_PLATE_IMAGE", "VEHICLE_HIT_CONTEXT_IMAGE" }, read.attachments.Select(a => a.attachment_type));

            var hit_read = VehicleHitReadInfo.ConvertToLPRHitRead(read);
            // ConvertToLPRHitRead carries the decimal -45.51 over as a double latitude and the
            // read's guid into Guid.
            Assert.Equal(-45.51, hit_read.latitude);
            Assert.Equal("v-7", hit_read.Guid);
        }

        [Fact]
        public void GenetecHitsTakeTheirZoneAndReadsFromTheRightFields()
        {
            // A ParkingLot element added after ZoneName makes every read take LOT9, the
            // upper-cased ParkingLot value, instead of LOT1.
            var overtime = (VehicleHitInfo)GenetecParsing.ParseFile(Write("OvertimeHit.xml",
                TestSupport.Sample("genetec", "OvertimeHit_1.xml").Replace("<ZoneName>LOT1</ZoneName>", "<ZoneName>LOT1</ZoneName><ParkingLot>Lot9</ParkingLot>")), 2);
            Assert.Equal("O", overtime.hittype);
            Assert.Equal(new[] { "v-2", "v-3" }, overtime.reads.Select(r => r.guid));
            Assert.All(overtime.reads, r => Assert.Equal("LOT9", r.zoneName));
            Assert.Equal(new DateTime(2026, 12, 13, 10, 16, 0), overtime.hitDate);

            var shared = (VehicleHitInfo)GenetecParsing.ParseFile(Write("SharedPermitHit.xml", TestSupport.Sample("genetec", "SharedPermitHit_1.xml")), 2);
            Assert.Equal("S", shared.hittype);
            Assert.Equal("Rejected", shared.Custom1);
            Assert.Equal(new[] { "SHR1", "SHR2" }, shared.reads.Select(r => r.PlateNumber));

            var permit = (VehicleHitInfo)GenetecParsing.ParseFile(Write("PermitHit.xml", TestSupport.Sample("genetec", "PermitHit_1.xml")), 2);
            // A permit hit's zone comes from its Name element; the NoZone case in the next test
            // shows the file does not parse without it.
            Assert.Equal("PL-EAST", permit.reads[0].zoneName);
            var item = VehicleHitInfo.ConvertToLPRHitItem(permit);
            Assert.Equal("permit-1", item.guid);
            Assert.Equal("P", item.hitType);

            // An occupancy export parses to an array with one Occupancy per row, in file order.
            var occupancy = (Occupancy[])GenetecParsing.ParseFile(Write("OccupancyExport.xml", TestSupport.Sample("genetec", "OccupancyExport_1.xml")), 2);
            Assert.Equal(new[] { 100, 50, 200 }, occupancy.Select(o => o.capacity));
        }

        [Fact]
        public void GenetecFilesThatDoNotParseGiveNull()
        {
            string hotlist = TestSupport.Sample("genetec", "Hotlist_1.xml");
            // Each file lacks one thing the parser requires, in turn an empty HitID, no
            // HotlistCategory, no Plate, an unknown root element, XML that is not well-formed, and
            // a permit hit without its zone name, and each must give null instead of throwing.
            Assert.Null(GenetecParsing.ParseFile(Write("NoHitId.xml", hotlist.Replace("<HitID>hot-1</HitID>", "<HitID></HitID>")), 2));
            Assert.Null(GenetecParsing.ParseFile(Write("NoCategory.xml", hotlist.Replace("<HotlistCategory>STOLEN</HotlistCategory>", "")), 2));
            Assert.Null(GenetecParsing.ParseFile(Write("NoPlate.xml", hotlist.Replace("<Plate>ABC123</Plate>", "")), 2));
            Assert.Null(GenetecParsing.ParseFile(Write("Unknown.xml", "<Ticket><HitID>1</HitID></Ticket>"), 2));
            Assert.Null(GenetecParsing.ParseFile(Write("Broken.xml", "<Hotlist>"), 2));
            Assert.Null(GenetecParsing.ParseFile(Write("NoZone.xml", TestSupport.Sample("genetec", "PermitHit_1.xml").Replace("<Name>PL-EAST</Name>", "")), 2));

            // ignore_camera is a semicolon-separated list; the test expects the entry "sharp-1 "
            // to match the file's SHARP-1 despite the trailing space and lower case.
            MainService.ignore_camera = "other-cam; sharp-1 ";
            try
            {
                Assert.Null(GenetecParsing.ParseFile(Write("Ignored.xml", hotlist), 2));
            }
            finally
            {
                // ignore_camera is static and read by other tests, so the finally parses once more
                // under a name matching no camera before clearing it, and the NotNull check after
                // it confirms the file is accepted again.
                MainService.ignore_camera = "NO-SUCH-CAMERA";
                GenetecParsing.ParseFile(Write("Reset.xml", hotlist), 2);
                MainService.ignore_camera = null;
            }
            Assert.NotNull(GenetecParsing.ParseFile(Write("NotIgnored.xml", hotlist), 2));
        }

        [Fact]
        public void SenSenFilesByNameTypeAndContent()
        {
            // Coordinates have a decimal point whatever the machine's culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so parsing with the current culture would
            // misread the polygon and GPS values.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            ApiSenSenRead read;
            try
            {
                // The lower-case name is still parsed as a read; the polygon edit inserts an
                // unparseable pair and drops the trailing semicolon.
                read = (ApiSenSenRead)SenSenParsing.ParseFile(Write("read.lower.xml", TestSupport.Sample("sensen", "READ.1.xml")
                    .Replace("43.1,-79.1;43.2,-79.2;43.3,-79.1;", "43.1,-79.1;bad;43.3,-79.1")), null);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal("SEN100", read.plate_number);
            Assert.Equal(new DateTime(2026, 12, 13, 15, 30, 0, DateTimeKind.Utc).ToLocalTime(), read.date);
            // Three pairs with one bad one leave two points, because the bad pair is skipped
            // rather than failing the file, so index 1 is the 43.3 point.
            Assert.Equal(2, read.zone_polygon.Length);
            Assert.Equal(43.3, read.zone_polygon[1].latitude);
            Assert.Equal(43.6532, read.enforcement_gps.latitude);
            // The sample gives enforcement GPS but no plate GPS, and the missing one stays null.
            Assert.Null(read.plate_gps);

            var overtime = (ApiSenSenHit)SenSenParsing.ParseFile(Write("HIT.2.xml", TestSupport.Sample("sensen", "HIT.OVERTIME.xml")), null);
            Assert.Equal("O", overtime.hit_type);
            // For the overtime sample accept_reason is filled with this fixed text, while
            // reject_reason is left null.
            Assert.Equal("Accepted for unknown reason", overtime.accept_reason);
            Assert.Null(overtime.reject_reason);
            Assert.Equal(new[] { "00000000-0000-4000-8000-000000000007", "00000000-0000-4000-8000-000000000008" }, overtime.reads.Select(r => r.guid));

            string hotlist = TestSupport.Sample("sensen", "HIT.HOTLIST.xml");
            // Each file fails on one point and gives null: an upper-case .XML extension, a name
            // starting with neither HIT nor READ, a lower-case type attribute, an unknown
            // UserAction, a blank plate, and a timestamp written with T and no Z.
            Assert.Null(SenSenParsing.ParseFile(Write("HIT.3.XML", hotlist), null));
            Assert.Null(SenSenParsing.ParseFile(Write("OTHER.3.xml", hotlist), null));
            Assert.Null(SenSenParsing.ParseFile(Write("HIT.4.xml", hotlist.Replace("type=\"HOTLIST\"", "type=\"hotlist\"")), null));
            Assert.Null(SenSenParsing.ParseFile(Write("HIT.5.xml", hotlist.Replace("<UserAction>ACCEPT</UserAction>", "<UserAction>MAYBE</UserAction>")), null));
            Assert.Null(SenSenParsing.ParseFile(Write("HIT.6.xml", hotlist.Replace("<Plate>HOT200</Plate>", "<Plate> </Plate>")), null));
            Assert.Null(SenSenParsing.ParseFile(Write("HIT.7.xml", hotlist.Replace("2026-12-13 15:31:00Z", "2026-12-13T15:31:00")), null));
        }
    }

    /// <summary>
    /// Round-trips values through AppSettings and checks how MainService.RefreshSettings turns them
    /// into its static paths and defaults.
    /// </summary>
    public class SettingsStoreTests
    {
        /// <summary>
        /// Used only as a target type, to show that GetSetting parses enum values by name.
        /// </summary>
        private enum Mode { Genetec, SenSen }

        [Fact]
        public void SettingsAreSavedReadBackAndFallBackToDefaults()
        {
            string path = Path.Combine(TestSupport.NewFolder(), "settings.config");
            var settings = new AppSettings(new FileInfo(path));
            // A key that was never saved returns the caller's default.
            Assert.Equal("fallback", settings.GetSetting("missing", "fallback"));

            settings.SaveSetting("count", 12);
            settings.SaveSetting("flag", true);
            // Stored as text, yet read back below as a double, so GetSetting converts the saved
            // form to the default's type.
            settings.SaveSetting("ratio", "2.5");
            // Written in mixed case and read back as Mode.SenSen, so enum names match without
            // regard to case.
            settings.SaveSetting("mode", "senSEN");
            settings.SaveSetting("broken", "twelve");
            settings.SaveSetting("gone", "soon");
            settings.ClearSetting("gone");

            // A second AppSettings over the same file proves the values reached disk, not only
            // memory.
            var reloaded = new AppSettings(new FileInfo(path));
            Assert.Equal(12, reloaded.GetSetting("count", 0));
            Assert.True(reloaded.GetSetting("flag", false));
            Assert.Equal(2.5, reloaded.GetSetting("ratio", 0.0));
            Assert.Equal(Mode.SenSen, reloaded.GetSetting("mode", Mode.Genetec));
            // A value that does not convert, such as "twelve" read as an int or as an enum, gives
            // the default back instead of throwing.
            Assert.Equal(7, reloaded.GetSetting("broken", 7));
            Assert.Equal(Mode.Genetec, reloaded.GetSetting("broken", Mode.Genetec));
            Assert.False(reloaded.HasSetting("gone"));
            // Asking for a decimal from the int saved under count throws InvalidCastException
            // rather than returning the default.
            Assert.Throws<InvalidCastException>(() => reloaded.GetSetting("count", 1.5m));

            // Settings kept in a stream are rewritten in place, not appended to.
            using (var stream = new MemoryStream())
            {
                byte[] saved = File.ReadAllBytes(path);
                stream.Write(saved, 0, saved.Length);
                stream.Position = 0;
                // The stream already holds the saved file; after the save its position is rewound
                // so a fresh AppSettings reads the same bytes and finds 13.
                new AppSettings(stream).SaveSetting("count", 13);
                stream.Position = 0;
                Assert.Equal(13, new AppSettings(stream).GetSetting("count", 0));
            }

            reloaded.SaveSetting("hits_reads_directory", "/data/hits");
            MainService.settings = reloaded;
            new MainService().RefreshSettings();
            // RefreshSettings appends a backslash to hits_reads_directory, even to a forward-slash
            // path, and derives the backup directory by appending Backup and another backslash;
            // export_dir and purge_days were never saved here, so they take their defaults.
            Assert.Equal("/data/hits\\", MainService.hits_reads_directory);
            Assert.Equal("/data/hits\\Backup\\", MainService.hits_reads_backup_directory);
            Assert.Equal(@"C:\AutoVu\Import\", MainService.export_dir);
            Assert.Equal(5, MainService.purge_days);
        }
    }
}
