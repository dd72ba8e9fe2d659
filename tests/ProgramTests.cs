/*
 * End-to-end tests that launch AlsaNix.exe under mono as a separate process. One test runs it with
 * the /start and /restart switches and checks what it prints. The other hosts it under
 * mono-service, then checks its status endpoint, its log and its exit on SIGTERM. Run puts the
 * folder named stubs first on PATH for every child process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AlsaNix.exe as its users run it: under mono-service, and with /start, /stop and /restart.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The build output folder, which holds AlsaNix.exe and its libraries.
        /// </summary>
        private static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;

        private static Process Run(string file, string arguments, string folder)
        {
            var start = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            };
            // The stubs folder three levels above the build output goes first on PATH, joined with
            // ':' as on Unix, so executables the child starts are looked up there before the
            // system's.
            start.EnvironmentVariables["PATH"] = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "stubs")) + ":" + start.EnvironmentVariables["PATH"];
            return Process.Start(start);
        }

        [Fact]
        public void CommandLineRunsTheNetCommandAndEnds()
        {
            Process start = Run("mono", "AlsaNix.exe /start", bin);
            // Reading to the end before WaitForExit keeps the child from blocking on a full output
            // pipe.
            string output = start.StandardOutput.ReadToEnd();
            Assert.True(start.WaitForExit(30000));
            Assert.Equal("NET START AIMSSERVER", output.Trim());
            Assert.Equal(0, start.ExitCode);

            Process restart = Run("mono", "AlsaNix.exe /restart", bin);
            output = restart.StandardOutput.ReadToEnd();
            Assert.True(restart.WaitForExit(30000));
            // /restart is expected to print the stop command, then the start command, one per
            // line.
            Assert.Equal(new[] { "NET STOP AIMSSERVER", "NET START AIMSSERVER" }, output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void ServiceStartsUnderMonoServiceAndStops()
        {
            string folder = TestSupport.NewFolder();
            // Copies the program and its library into a fresh folder so the service's working
            // directory, settings, logs and created folders belong to this test alone.
            foreach (string file in new[] { "AlsaNix.exe", "VALNERA.dll" })
                File.Copy(Path.Combine(bin, file), Path.Combine(folder, file));
            TestSupport.ShippedSettings(folder);

            // --no-daemon keeps mono-service in the foreground so this Process can be waited on
            // and killed; -l names the lock file and -d the working directory.
            Process service = Run("mono-service", "--no-daemon -l:" + Path.Combine(folder, "lock") + " -d:" + folder + " " + Path.Combine(folder, "AlsaNix.exe"), folder);
            try
            {
                Assert.True(TestSupport.WaitFor(() => TestSupport.Get("Status") == "true", 30));
                // The JSON escapes each / in the path as \/ and ends the value with an escaped
                // backslash, the separator the settings add to directories.
                Assert.Contains("\"value\":\"" + Path.Combine(folder, "Export").Replace("/", "\\/") + "\\\\\"", TestSupport.Get("GetSettings"));
                string log = Directory.GetFiles(Path.Combine(folder, "Logs", "AlsaNix")).Single();
                Assert.True(TestSupport.WaitFor(() => TestSupport.ReadShared(log).Contains("upload worker thread started")));
                Assert.Contains("Starting LORLENO LPR Sync Service", TestSupport.ReadShared(log));
                Assert.Contains("download worker thread started", TestSupport.ReadShared(log));
                Assert.True(Directory.Exists(Path.Combine(folder, "Hits", "Error")));

                // SIGTERM asks mono-service to stop; the service must then exit within 30 seconds
                // with code 0.
                Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                Assert.True(service.WaitForExit(30000));
                Assert.Equal(0, service.ExitCode);
            }
            finally
            {
                // Kills the service if an assertion failed before it stopped, so no process
                // outlives the test.
                if (!service.HasExited)
                    service.Kill();
            }
        }
    }
}
