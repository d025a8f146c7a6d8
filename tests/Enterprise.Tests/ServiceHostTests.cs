using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Starts the scanning service as the README does (`dotnet PrineMex.Service.dll`), waits until its log shows a job
    /// started again by its timer, and stops it with Ctrl+C (SIGINT). No SQL Server is here: the jobs' database calls
    /// fail, are logged, and the jobs go on.
    /// </summary>
    public class ServiceHostTests
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int signal);

        private const int SIGINT = 2;

        [Fact]
        public void Host_RunsJobsOnTheirTimers_AndStopsOnCtrlC()
        {
            string dir = HostDirectory();
            string log = Path.Combine(dir, "logs", "PrineMex.log");
            if (File.Exists(log))
                File.Delete(log);

            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, "PrineMex.Service.dll") + "\"")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            string text = "";
            using (var host = Process.Start(start))
            {
                // Its console output (the same log) is read and dropped, so the pipes never fill.
                host.BeginOutputReadLine();
                host.BeginErrorReadLine();
                var until = DateTime.UtcNow.AddSeconds(90);
                while (DateTime.UtcNow < until && !host.HasExited && !StartedByTimer(text) && !text.Contains(" 0 jobs registered"))
                {
                    Thread.Sleep(500);
                    text = Read(log);
                }

                kill(host.Id, SIGINT);
                Assert.True(host.WaitForExit(30000), "the service did not stop on Ctrl+C");
            }

            Assert.Contains("PrineMex.DiContainer - ", text);
            Assert.Matches(@"JobRunner - Added job \S+, interval", text);
            Assert.True(StartedByTimer(text), "no job was started a second time by its timer");
            Assert.Matches(@"JobDefinition - Ended   job \S+", text);
            Assert.Matches(@"JobRunner - Stopped [1-9]\d* jobs", Read(log));
        }

        // A job started twice: the second run at least came from its timer.
        private static bool StartedByTimer(string log) =>
            Regex.Matches(log, @"JobDefinition - Started job (\S+)").GroupBy(match => match.Groups[1].Value).Any(runs => runs.Count() > 1);

        private static string Read(string file)
        {
            if (!File.Exists(file))
                return "";
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        // The host's build output: under $EnterpriseBuildRoot/bin/ when that is set, else in PrineMex.Service/bin/.
        private static string HostDirectory()
        {
            var tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string configuration = tfm.Parent.Name;
            string buildRoot = Environment.GetEnvironmentVariable("EnterpriseBuildRoot");
            if (!string.IsNullOrEmpty(buildRoot))
                return Path.Combine(buildRoot, "bin", "PrineMex.Service", configuration, tfm.Name);

            var repo = tfm;
            while (!File.Exists(Path.Combine(repo.FullName, "Enterprise.slnx")))
                repo = repo.Parent;
            return Path.Combine(repo.FullName, "PrineMex.Service", "bin", configuration, tfm.Name);
        }
    }
}
