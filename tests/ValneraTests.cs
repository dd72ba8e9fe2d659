/*
 * Exercises the library's log file, XML reading and message display through xUnit facts. Log tests
 * create a LogFile and throw messages or plant old files. They read the result with
 * TestSupport.ReadShared, since the logger may still hold the file open, and poll with
 * TestSupport.WaitFor because writes arrive asynchronously. XML tests feed small inline documents.
 * The last test swaps the global message displayer for a recording lambda and puts the default
 * back in finally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using VALNERA;
using VALNERA.Logging;
using Xunit;

namespace Tests
{
    public class ValneraTests
    {
        [Fact]
        public void ThrownMessagesAndErrorsReachTheLogFile()
        {
            // A log built from a name writes under Logs/<name> in the base directory, as the
            // StartsWith check confirms; Close in finally releases it even when an assertion
            // fails.
            var log = new LogFile("ValneraTests");
            try
            {
                // Waits until the logger is running before anything is thrown at it.
                log.WaitForStart();
                SOLRAZOMessage.Throw("first message");
                SOLRAZOError.Throw("broken thing", new InvalidOperationException("inner cause"));
                // The false argument keeps this message out of the log, which the DoesNotContain
                // check below relies on.
                SOLRAZOMessage.Throw("not logged", false);
                SOLRAZOMessage.Throw("last message");

                string path = (string)log.CurrentLogFile;
                Assert.StartsWith(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "ValneraTests"), path);
                // Polls for the last message thrown; the order check below then compares where the
                // first message and the error landed.
                Assert.True(TestSupport.WaitFor(() => TestSupport.ReadShared(path).Contains("last message")));
                string text = TestSupport.ReadShared(path);
                Assert.Contains("(MESSAGE) first message", text);
                // The level tag is padded to the width of "(MESSAGE)", so an error line reads
                // "(ERROR  )".
                Assert.Contains("(ERROR  ) broken thing", text);
                Assert.Contains("inner cause", text);
                Assert.DoesNotContain("not logged", text);
                Assert.True(text.IndexOf("first message") < text.IndexOf("broken thing"));
            }
            finally
            {
                log.Close();
            }
        }

        [Fact]
        public void LogsOlderThanTwoMonthsAreDeleted()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "OldLogs");
            Directory.CreateDirectory(folder);
            string old_log = Path.Combine(folder, "old.txt");
            string recent_log = Path.Combine(folder, "recent.txt");
            File.WriteAllText(old_log, "old");
            File.WriteAllText(recent_log, "recent");
            // The two files sit two days on either side of two months ago, so the check does not
            // hinge on where in the day the cutoff falls.
            File.SetLastWriteTime(old_log, DateTime.Now.AddMonths(-2).AddDays(-2));
            File.SetLastWriteTime(recent_log, DateTime.Now.AddMonths(-2).AddDays(2));

            // Only constructing the log is needed to remove the old file, so the test just polls
            // for its deletion.
            var log = new LogFile("OldLogs");
            try
            {
                Assert.True(TestSupport.WaitFor(() => !File.Exists(old_log)));
                Assert.True(File.Exists(recent_log));
            }
            finally
            {
                log.Close();
            }
        }

        [Fact]
        public void XmlConfiguredLogFileUsesItsPathAndAppendSetting()
        {
            // One pass appends and one does not; each pass uses a fresh folder whose file already
            // holds "earlier run".
            foreach (bool append in new[] { true, false })
            {
                string path = Path.Combine(TestSupport.NewFolder(), "configured.txt");
                File.WriteAllText(path, "earlier run" + Environment.NewLine);
                var xml = new XmlDocument();
                // The bool is spliced in through ToString, so the append element reads "True" or
                // "False".
                xml.LoadXml("<log><path>" + path + "</path><append>" + append + "</append></log>");
                var log = new LogFile(xml.DocumentElement);
                log.WaitForStart();
                log.Close();
                // Waited for up to 30 seconds after Close, since the start line is read only once
                // the log is shut.
                Assert.True(TestSupport.WaitFor(() => TestSupport.ReadShared(path).Contains("Log file started"), 30));
                // With append the earlier line survives, and without it the file is replaced, so
                // the check equals the flag.
                Assert.Equal(append, TestSupport.ReadShared(path).Contains("earlier run"));
            }
        }

        [Fact]
        public void XmlParserReadsAttributesElementsAndDefaults()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<config retries=\"3\"><name>lpr</name><inner><timeout>2.5</timeout></inner><empty/></config>");
            XmlElement root = xml.DocumentElement;

            // GetValue finds an attribute by name as well as a nested element: timeout lies inside
            // inner and is still found from the root.
            Assert.Equal(3, XmlParser.GetValue<int>(root, "retries"));
            Assert.Equal("lpr", XmlParser.GetValue<string>(root, "name"));
            Assert.Equal(2.5, XmlParser.GetValue<double>(root, "timeout"));
            // An empty element and a missing one both fall back to the default passed in.
            Assert.Equal(7, XmlParser.GetValue<int>(root, "empty", 7));
            Assert.Equal(9, XmlParser.GetValue<int>(root, "missing", 9));
            Assert.Equal(4, XmlParser.GetValue<int?>("4"));
            Assert.Equal(3, XmlParser.GetAttributeValue<int>(root, "retries"));
            Assert.True(XmlParser.GetAttributeValue<bool>(root, "absent", true));
            // The string overload converts text directly and throws FormatException when it is not
            // a number.
            Assert.Throws<FormatException>(() => XmlParser.GetValue<int>("three"));
        }

        [Fact]
        public void AppInfoVersionAndMessageDisplayer()
        {
            Assert.Equal(new Version(1, 0, 1, 14), new BuildInformation().Version);
            // Logs is Logs/<AppName> under the application root and exists by the time it is read.
            Assert.Equal(Path.Combine(AppInfo.AppRoot.FullName, "Logs", AppInfo.AppName), AppInfo.Logs.FullName);
            Assert.True(AppInfo.Logs.Exists);

            string shown = null;
            bool showing = false;
            SOLRAZOMessage.RegisterMessageDisplayer((message, title, buttons, icon, default_button, e) =>
            {
                shown = title + ": " + message + " " + buttons + " " + icon;
                showing = SOLRAZOMessage.ShowingMessage;
                return DialogResult.Yes;
            });
            try
            {
                Assert.Equal(DialogResult.Yes, SOLRAZOMessage.Show("Sync done", "LPR"));
                // With only a message and a title, Show asks for OK buttons and the Asterisk icon.
                Assert.Equal("LPR: Sync done OK Asterisk", shown);
                Assert.True(showing);
                Assert.False(SOLRAZOMessage.ShowingMessage);
            }
            finally
            {
                // The displayer is global, so it is restored even when an assertion fails, before
                // any later test shows a message.
                SOLRAZOMessage.RestoreDefaultMessageDisplayer();
            }
        }
    }
}
