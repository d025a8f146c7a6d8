using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using Xunit;
using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The console (Ralvorix.Website/start-site.sh's site on the SQL Server stand-in) adds an IP range with its add-scanning-target
/// form, and the scanning service's range cache reads it (tsysIPScanRange, the view over the console's tsysIPScanRanges).
/// </summary>
public class ConsoleScanTargetTests
{
    [Fact]
    public void AnIpRangeTheConsoleAdds_IsReadByTheServicesRangeCache()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        // The port after those of the console tests' two sites (CONSOLE_SITE_PORT, 18195, and the one two above it).
        var port = (int.TryParse(Environment.GetEnvironmentVariable("CONSOLE_SITE_PORT"), out var first) ? first : 18195) + 4;
        var dir = Path.Combine(Path.GetTempPath(), "site-scantarget-test-" + Guid.NewGuid().ToString("N"));
        var page = $"http://127.0.0.1:{port}/Scanning/ScanningMethods/ScanningServerActions.aspx";
        Execute("INSERT INTO tsysASServers (Servername, IPScanThreads, ConcurrentThreads) VALUES (@server, 1, 1)", ("@server", server));
        try
        {
            Site(port, dir, "");
            using var client = new HttpClient();
            var html = client.GetStringAsync(page + "?action=actaddscanningtarget&servername=" + server).Result;
            // The form's fields, an IP range scanned on Mondays at 12:00; its script adds the action and the checksum of
            // the addresses, time-out, ports, times and recurrence.
            var form = new Dictionary<string, string>
            {
                ["ScanningTarget"] = "3", ["txtIpStart"] = "127.0.0.1", ["txtIpend"] = "127.0.0.1", ["txtPingTimeout"] = "2", ["SSHPort"] = "22",
                ["SIPPort"] = "5060", ["enabledcheck"] = "on", ["chMon"] = "on", ["txtRecurr"] = "1", ["minhourip"] = "Hour",
            };
            foreach (var day in new[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" })
                form["txt" + day] = "12:00";
            Assert.All(form.Keys, name => Assert.Contains($"name=\"{name}\"", html));
            form["action"] = "addscanningtargets";
            form["chksm"] = "3300369765";
            var answer = client.PostAsync(page + "?servername=" + server, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("\"Error\":false", answer);

            DB.Instance.ConnectionString = Connection;
            var ranges = new TsysIPScanRangesCache(Fake<IScanConfig>.Of((m, a) => server));
            using (var conn = DB.Instance.NewDbConnection())
                ranges.Update(conn);
            var id = Convert.ToInt32(Scalar("SELECT IprangeID FROM tsysIPScanRanges WHERE Servername = @server", ("@server", server)));
            var range = Assert.Single(ranges.GetData(), r => r.Id == id);
            Assert.Equal("127.0.0.1", range.ToString());
            Assert.True(range.Enabled);
            Assert.Equal(TimeSpan.FromHours(12), range.GetSchedule(DayOfWeek.Monday));
            Assert.Null(range.GetSchedule(DayOfWeek.Sunday));
        }
        finally
        {
            Site(port, dir, "stop");
            Execute("DELETE FROM tsysIPScanRanges WHERE Servername = @server; DELETE FROM tsysASServers WHERE Servername = @server", ("@server", server));
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }

    /// <summary>Starts (or, with "stop", stops) the console site as the README does.</summary>
    private static void Site(int port, string dir, string argument, [CallerFilePath] string testFile = "")
    {
        var script = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testFile))), "Ralvorix.Website", "start-site.sh");
        var start = new ProcessStartInfo("bash", $"\"{script}\" {argument}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["SITE_PORT"] = port.ToString();
        start.Environment["SITE_DIR"] = dir;
        start.Environment["SITE_CONNECTION"] = Connection;
        foreach (var name in new[] { "MSBuildExtensionsPath", "MSBuildSDKsPath", "MSBUILD_EXE_PATH", "MSBuildLoadMicrosoftTargetsReadOnly" })
            start.Environment.Remove(name);
        using var process = Process.Start(start);
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, output + error.Result);
    }
}
