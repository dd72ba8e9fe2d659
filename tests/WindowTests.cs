/*
 * Drives the status window against the status service of the shared "status service" fixture.
 * Window hosts the form on its own STA thread with a message loop, and every control read or
 * change is marshalled onto that thread with Invoke. Each step waits until Refresh is enabled and
 * the service label has left "Connecting..." before reading anything. Tests set static fields of
 * DownloadThread and MainService and write files into the fixture folder, then compare labels,
 * chart points and editors. The closing test starts the program as a separate mono process and
 * closes its top-level window through libX11.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AlsaNix;
using AlsaNix.Configuration;
using AlsaNix.Threads;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using LORLENO_LPR_Status;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The status window, on a UI thread of its own, against the status service of the fixture.
    /// </summary>
    class Window : IDisposable
    {
        /// <summary>
        /// Assigned on the UI thread; the constructor returns only after Shown fires, so the field
        /// is set before the test thread uses it.
        /// </summary>
        public Main Form;

        public Window()
        {
            var shown = new ManualResetEventSlim();
            // The form is created on the thread that runs its message loop, because Invoke later
            // marshals work to the thread that owns its handle.
            var ui = new Thread(() =>
            {
                Form = new Main();
                Form.Shown += (sender, e) => shown.Set();
                Application.Run(Form);
            }) { IsBackground = true };
            // The apartment must be set before Start; IsBackground lets the test process end even
            // if this loop is still running.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.Wait(30000));
            // Another title, so that the closing test finds only the window of its own process.
            Run(() => Form.Text = "window under test");
            // Until the first status query finishes, Refresh is disabled or the label still reads
            // "Connecting...".
            Assert.True(TestSupport.WaitFor(() => Get(() => Find<Button>("btnRefresh").Enabled && Find<Control>("lblServiceResult").Text != "Connecting...")));
        }

        /// <summary>
        /// Closes the window without its FormClosed handler, which would end the test process.
        /// </summary>
        public void Dispose()
        {
            // Lets a running refresh finish first; the result is ignored, so a window that is
            // still busy after 15 seconds is closed anyway.
            TestSupport.WaitFor(() => Get(() => Find<Button>("btnRefresh").Enabled));
            Run(() =>
            {
                // CreateDelegate binds the form's private Main_FormClosed to the same form, and
                // delegates with equal target and method compare equal, so -= removes the one the
                // form subscribed.
                Form.FormClosed -= (FormClosedEventHandler)Delegate.CreateDelegate(typeof(FormClosedEventHandler), Form, "Main_FormClosed");
                Form.Close();
            });
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches nested containers too; with no match, [0] throws, which WaitFor treats as
            // not ready yet.
            return (T)Form.Controls.Find(name, true)[0];
        }

        public T Get<T>(Func<T> read)
        {
            // Invoke blocks until the delegate has run on the UI thread and hands back its result
            // as object, hence the cast.
            return (T)Form.Invoke(read);
        }

        public void Run(Action action)
        {
            Form.Invoke(action);
        }

        public string Text(string name)
        {
            return Get(() => Find<Control>(name).Text);
        }

        /// <summary>
        /// Clicks Refresh and waits for the refresh to end: the label changes only once it runs.
        /// </summary>
        public void Refresh()
        {
            Run(() =>
            {
                // Clearing the label first makes any text other than empty or "Connecting..."
                // proof that this click's refresh has run.
                Find<Control>("lblServiceResult").Text = string.Empty;
                Find<Button>("btnRefresh").PerformClick();
            });
            Assert.True(TestSupport.WaitFor(() => Get(() => Find<Button>("btnRefresh").Enabled
                && Find<Control>("lblServiceResult").Text != string.Empty && Find<Control>("lblServiceResult").Text != "Connecting...")));
        }

        /// <summary>
        /// Another form that the window opened, such as a message box or the log viewer.
        /// </summary>
        public static Form Opened(Func<Form, bool> match)
        {
            Form found = null;
            // ToArray snapshots OpenForms, which can change while forms open on the UI thread;
            // gives null if nothing matches within 15 seconds.
            TestSupport.WaitFor(() => (found = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => !(f is Main) && match(f))) != null);
            return found;
        }
    }

    [Collection("status service")]
    public class WindowTests
    {
        /// <summary>
        /// Provides the Folder and SettingsFile and runs the service; the collection keeps tests
        /// that use it from running at once.
        /// </summary>
        private readonly StatusServiceFixture service;

        public WindowTests(StatusServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void WindowShowsTheServiceStateFilesAndSettings()
        {
            // A backup folder named for today's date holds one read file and one permit hit file
            // for the service to count.
            string today = Path.Combine(service.Folder, "Hits", "Backup", DateTime.Now.ToString("yyyy-MM-dd"));
            Directory.CreateDirectory(today);
            File.WriteAllText(Path.Combine(today, "120500_Read_9.xml"), "<Read/>");
            File.WriteAllText(Path.Combine(today, "120501_PermitHit_9.xml"), "<PermitHit/>");
            // Four lines in this export file give the chart bar value of 4 checked below.
            File.WriteAllLines(Path.Combine(service.Folder, "Export", "WINDOW1.txt"), new[] { "a", "b", "c", "d" });
            // Static fields read by the status service; a null full sync is shown as "N/A".
            DownloadThread.last_sync = new DateTime(2026, 3, 4, 5, 6, 0);
            DownloadThread.last_full_sync = null;
            // Counts and times are taken from the service class itself, so other files already in
            // the backup folder do not upset the checks.
            var status = new AlsaNix.WebService.LPRSync();
            DateTime written = new DateTime(2026, 1, 1);
            // An old, fixed write time lets the end of the test notice any save caused by loading
            // the window.
            File.SetLastWriteTime(service.SettingsFile, written);

            using (var window = new Window())
            {
                Assert.Equal("LORLENO LPR Sync Service is running.", window.Text("lblServiceResult"));
                Assert.Equal(status.GetNumReads().ToString(), window.Text("lblNumReadsResult"));
                Assert.Equal(status.GetNumHits().ToString(), window.Text("lblNumHitsResult"));
                Assert.Equal(status.GetLastRead().Value.ToString("MM/dd/yyyy HH:mm"), window.Text("lblLastReadResult"));
                Assert.Equal(status.GetLastHit().Value.ToString("MM/dd/yyyy HH:mm"), window.Text("lblLastHitResult"));
                Assert.Equal("03/04/2026 05:06", window.Text("lblLastSyncResult"));
                Assert.Equal("N/A", window.Text("lblLastFullSyncResult"));

                // One point per export file, labelled with the file name followed by " (".
                SeriesPointCollection points = window.Find<ChartControl>("chrtFileStatuses").SeriesSerializable[0].Points;
                Assert.Equal(Directory.GetFiles(Path.Combine(service.Folder, "Export")).Length, points.Count);
                // Single fails when no bar or more than one bar belongs to WINDOW1.txt.
                SeriesPoint bar = Enumerable.Range(0, points.Count).Select(i => points[i]).Single(p => p.Argument.StartsWith("WINDOW1.txt ("));
                Assert.Equal(4, bar.Values[0]);

                Assert.True(window.Get(() => window.Find<ComboBox>("cboLogFiles").Items.Count > 0 && window.Find<Button>("btnViewLogs").Enabled));
                Assert.Equal("GENETEC", window.Get(() => window.Find<ComboBoxEdit>("cboLPRMode").EditValue));
                Assert.Equal("http://localhost:14200/LPR", window.Get(() => window.Find<TextEdit>("txtServerURL").EditValue));
                // The hits directory is shown with a trailing backslash added.
                Assert.Equal(Path.Combine(service.Folder, "Hits") + "\\", window.Get(() => window.Find<TextEdit>("txtHitsDir").EditValue));
                // Spin editors hold decimals, so the expected values are decimals.
                Assert.Equal(5m, window.Get(() => window.Find<SpinEdit>("speRetainData").EditValue));
                Assert.Equal(15m, window.Get(() => window.Find<SpinEdit>("speOccupancyToSend").EditValue));
                Assert.True(window.Get(() => window.Find<CheckEdit>("chkProcessOccupancy").Checked));
                Assert.Equal(TimeSpan.Zero, window.Get(() => window.Find<TimeEdit>("tmeStartSleep").Time.TimeOfDay));

                // What the window loaded is not sent back.
                Thread.Sleep(2000);
                // The two-second pause above leaves any delayed save time to happen before the
                // write time is compared.
                Assert.Equal(written, File.GetLastWriteTime(service.SettingsFile));
            }
        }

        [Fact]
        public void WindowSaysWhenTheServiceIsDown()
        {
            using (var window = new Window())
            {
                // Stopping the web services makes the next refresh fail; Start in finally restores
                // them for the other tests in the collection.
                AlsaNix.WebService.WebService.WCFWebServices.Stop();
                try
                {
                    window.Run(() => window.Find<Button>("btnRefresh").PerformClick());
                    // The error box the window opens is found by its form type name.
                    Form message = Window.Opened(f => f.GetType().Name == "MessageBoxForm");
                    Assert.NotNull(message);
                    Assert.Equal("LORLENO LPR Sync Service is down.", window.Text("lblServiceResult"));
                    Assert.False(window.Get(() => window.Find<ComboBox>("cboLogFiles").Enabled || window.Find<Button>("btnViewLogs").Enabled));
                    // The box is closed on its own thread, after which the test waits for Refresh
                    // to be enabled again.
                    message.Invoke((Action)message.Close);
                    Assert.True(TestSupport.WaitFor(() => window.Get(() => window.Find<Button>("btnRefresh").Enabled)));
                }
                finally
                {
                    AlsaNix.WebService.WebService.WCFWebServices.Start();
                }
                // A fresh refresh against the restarted service must report it running again.
                window.Refresh();
                Assert.Equal("LORLENO LPR Sync Service is running.", window.Text("lblServiceResult"));
            }
        }

        [Fact]
        public void ViewLogsShowsTheChosenLog()
        {
            using (var window = new Window())
            {
                string chosen = window.Get(() => (string)window.Find<ComboBox>("cboLogFiles").SelectedItem);

                // BeginInvoke queues the click without blocking the test thread, so the test can
                // look for the viewer while the handler runs.
                window.Form.BeginInvoke((Action)(() => window.Find<Button>("btnViewLogs").PerformClick()));
                Form viewer = Window.Opened(f => f is LORLENO_LPR_Status.Forms.SimpleLogViewer);
                Assert.NotNull(viewer);
                // The viewer's title is the chosen log name, and its first control holds the log
                // text.
                Assert.Equal(chosen, viewer.Invoke((Func<string>)(() => viewer.Text)));
                string shown = (string)viewer.Invoke((Func<string>)(() => viewer.Controls[0].Text));
                Assert.Contains("Log file started", shown);
                viewer.Invoke((Action)viewer.Close);
            }
        }

        [Fact]
        public void FullSyncButtonMakesTheNextPassAFullSync()
        {
            using (var window = new Window())
            {
                // A non-null value first, so that the click clearing it can be seen.
                DownloadThread.last_full_sync = DateTime.Now;
                window.Run(() => window.Find<Button>("btnFullSync").PerformClick());
                Assert.Null(DownloadThread.last_full_sync);
            }
        }

        [Fact]
        public void EachSettingEditReachesSettingsConfig()
        {
            // The original bytes are restored in finally, so later tests see the fixture's
            // settings.
            byte[] original = File.ReadAllBytes(service.SettingsFile);
            string hits = Path.Combine(service.Folder, "Hits2");
            string export = Path.Combine(service.Folder, "Export2");
            // The new hits folder with its Backup subfolder and the new export folder exist before
            // the editors point at them.
            Directory.CreateDirectory(Path.Combine(hits, "Backup"));
            Directory.CreateDirectory(export);
            using (var window = new Window())
            {
                try
                {
                    window.Run(() =>
                    {
                        window.Find<ComboBoxEdit>("cboLPRMode").EditValue = "SENSEN";
                        window.Find<TextEdit>("txtServerURL").EditValue = "http://localhost:14299/LPR";
                        // A null key is expected to be saved as an empty string.
                        window.Find<TextEdit>("txtApiKey").EditValue = null;
                        window.Find<TextEdit>("txtHitsDir").EditValue = hits;
                        window.Find<TextEdit>("txtScoffDir").EditValue = export;
                        window.Find<CheckEdit>("chkProcessReads").Checked = false;
                        window.Find<CheckEdit>("chkProcessReadImages").Checked = false;
                        window.Find<CheckEdit>("chkProcessHits").Checked = false;
                        window.Find<CheckEdit>("chkProcessOccupancy").Checked = false;
                        window.Find<SpinEdit>("speRetainData").EditValue = 9m;
                        window.Find<SpinEdit>("speOccupancyToSend").EditValue = 20m;
                        // Only the time of day is saved, as HH:mm, so these become "22:15" and
                        // "04:45".
                        window.Find<TimeEdit>("tmeStartSleep").EditValue = new DateTime(2017, 1, 3, 22, 15, 0);
                        window.Find<TimeEdit>("tmeEndSleep").EditValue = new DateTime(2017, 1, 3, 4, 45, 0);
                        window.Find<TextEdit>("txtIgnoreCamera").EditValue = "CAM#1;CAM+2";
                    });

                    var expected = new[]
                    {
                        ("lpr_mode", "SENSEN"), ("lorleno_server_url", "http://localhost:14299/LPR"), ("lorleno_server_api_key", ""),
                        ("hits_reads_directory", hits), ("export_directory", export), ("process_reads", "False"), ("process_read_images", "False"),
                        ("process_hits", "False"), ("process_occupancy", "False"), ("purge_days", "9"), ("num_occupancies_to_send", "20"),
                        ("sleep_start_time", "22:15"), ("sleep_end_time", "04:45"), ("ignore_camera", "CAM#1;CAM+2")
                    };
                    foreach (var (name, value) in expected)
                        Assert.True(TestSupport.WaitFor(() => new AppSettings(new FileInfo(service.SettingsFile)).GetSetting(name, "") == value), name);
                    // The edits also update MainService's static fields, not only the file.
                    Assert.Equal(20, MainService.num_occupancies_to_send);
                    Assert.False(MainService.process_occupancy);
                }
                finally
                {
                    File.WriteAllBytes(service.SettingsFile, original);
                    // Reloads the restored file and hands it to the running service, so its static
                    // fields match the file again.
                    MainService.settings = new AppSettings(new FileInfo(service.SettingsFile));
                    Program.main_service.RefreshSettings();
                }
            }
        }

        [Fact]
        public void ClosingTheWindowEndsTheProgram()
        {
            // A separate process, because the form's closing handler ends the process it runs in;
            // UseShellExecute false starts mono directly.
            var child = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LORLENOLPRStatus.exe") + "\"")
            {
                UseShellExecute = false
            });
            try
            {
                IntPtr window = IntPtr.Zero;
                // The in-process windows are retitled, so this title matches only the child's
                // window.
                Assert.True(TestSupport.WaitFor(() => (window = X11.FindWindow("LORLENO LPR Sync Status")) != IntPtr.Zero, 30), "no window");
                // As a person would, close it once it has loaded. Under Mono, Environment.Exit can
                // hang while its other threads wait on the window's lock.
                Thread.Sleep(3000);
                X11.Close(window);
                Assert.True(child.WaitForExit(20000), "still running");
                // The test expects the program to end with exit code 1 once its window is closed.
                Assert.Equal(1, child.ExitCode);
            }
            finally
            {
                // Kills a child that is still running, whether the test failed or timed out.
                if (!child.HasExited)
                    child.Kill();
            }
        }
    }

    /// <summary>
    /// Asks a top-level window of another process to close, as a window manager does when its
    /// close button is pressed: a WM_DELETE_WINDOW message through libX11.
    /// </summary>
    static class X11
    {
        /// <summary>
        /// Sequential layout mirrors the fields of libX11's client message event; IntPtr stands for
        /// the native long and pointer fields, so sizes match on 32- and 64-bit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct XClientMessageEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr message_type;
            public int format;
            /// <summary>
            /// The five long slots of the event's data area, used when format is 32.
            /// </summary>
            public IntPtr data0, data1, data2, data3, data4;
        }

        private const string LIB = "libX11.so.6";
        [DllImport(LIB)] private static extern IntPtr XOpenDisplay(string name);
        [DllImport(LIB)] private static extern int XCloseDisplay(IntPtr display);
        [DllImport(LIB)] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport(LIB)] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport(LIB)] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
        [DllImport(LIB)] private static extern int XFree(IntPtr data);
        [DllImport(LIB)] private static extern IntPtr XInternAtom(IntPtr display, string name, bool only_if_exists);
        [DllImport(LIB)] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent e);

        public static IntPtr FindWindow(string title)
        {
            // A null name opens the display named by the DISPLAY environment variable.
            IntPtr display = XOpenDisplay(null);
            try
            {
                // Lists only the direct children of the root window; the first one whose name
                // equals the title is returned.
                XQueryTree(display, XDefaultRootWindow(display), out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
                try
                {
                    for (int i = 0; i < count; i++)
                    {
                        // children is a native array of window IDs, read one pointer width apart.
                        IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                        if (XFetchName(display, window, out IntPtr name) != 0 && name != IntPtr.Zero)
                        {
                            string text = Marshal.PtrToStringAnsi(name);
                            // The name is freed as soon as it has been copied into a managed
                            // string.
                            XFree(name);
                            if (text == title)
                                return window;
                        }
                    }
                    return IntPtr.Zero;
                }
                finally
                {
                    // The child array is freed on every path, including the early return.
                    if (children != IntPtr.Zero)
                        XFree(children);
                }
            }
            finally
            {
                // The display connection is closed on every path.
                XCloseDisplay(display);
            }
        }

        public static void Close(IntPtr window)
        {
            IntPtr display = XOpenDisplay(null);
            var message = new XClientMessageEvent
            {
                type = 33, // ClientMessage
                window = window,
                message_type = XInternAtom(display, "WM_PROTOCOLS", false),
                format = 32,
                data0 = XInternAtom(display, "WM_DELETE_WINDOW", false)
            };
            // With propagate false and an empty event mask, the event goes to the client that
            // created the window.
            XSendEvent(display, window, false, IntPtr.Zero, ref message);
            // XCloseDisplay flushes the output buffer, so the event is sent before this returns.
            XCloseDisplay(display);
        }
    }
}
