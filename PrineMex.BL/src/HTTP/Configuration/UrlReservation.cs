using System.Diagnostics;
using System.Text.RegularExpressions;

namespace PrineMex.Http.Configuration
{
    /// <summary>
    /// A URL reservation of Windows' HTTP server (http.sys), read and removed through netsh.
    /// </summary>
    public class UrlReservation
    {
        public UrlReservation(string url)
        {
            Url = url;
        }

        public string Url { get; }

        /// <summary>
        /// Only Windows' HTTP server keeps URL reservations; elsewhere there are none.
        /// </summary>
        public static UrlReservation[] GetAll()
        {
            if (!OperatingSystem.IsWindows())
                return Array.Empty<UrlReservation>();
            return Regex.Matches(Netsh.Run("http show urlacl"), @"Reserved URL\s*:\s*(\S+)")
                .Select(match => new UrlReservation(match.Groups[1].Value))
                .ToArray();
        }

        public static void Delete(UrlReservation reservation)
        {
            Netsh.Run($"http delete urlacl url={reservation.Url}");
        }
    }

    /// <summary>
    /// Runs netsh and gives its output; a failing command throws with what netsh said.
    /// </summary>
    internal static class Netsh
    {
        public static string Run(string arguments)
        {
            using var process = Process.Start(new ProcessStartInfo("netsh", arguments) { RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true });
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0)
                throw new InvalidOperationException($"netsh {arguments} failed: {output.Trim()}");
            return output;
        }
    }
}
