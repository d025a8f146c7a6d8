using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// One entry of this machine's ARP table: an IP address with the MAC address behind it.
    /// </summary>
    public class IPInfo
    {
        private static readonly Regex ArpLine = new Regex(@"(?<ip>\d{1,3}(\.\d{1,3}){3})\D+?(?<mac>([0-9a-fA-F]{1,2}[:-]){5}[0-9a-fA-F]{1,2})", RegexOptions.Compiled);

        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        private string _hostName;

        /// <summary>
        /// Reverse DNS name of the address, looked up on first use; empty when there is none.
        /// </summary>
        public string HostName
        {
            get
            {
                if (_hostName == null)
                {
                    try
                    {
                        _hostName = Dns.GetHostEntry(IpAddress).HostName;
                    }
                    catch (Exception)
                    {
                        _hostName = string.Empty;
                    }
                }

                return _hostName;
            }
            set => _hostName = value;
        }

        /// <summary>
        /// Reads the ARP table (/proc/net/arp where it exists, else "arp -a"); null when it can't be read.
        /// </summary>
        public static List<IPInfo> GetIpInfo()
        {
            try
            {
                string text;
                if (File.Exists("/proc/net/arp"))
                {
                    text = File.ReadAllText("/proc/net/arp");
                }
                else
                {
                    using var process = Process.Start(new ProcessStartInfo("arp", "-a") { RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true });
                    text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }

                var result = new List<IPInfo>();
                foreach (Match match in ArpLine.Matches(text))
                {
                    var mac = match.Groups["mac"].Value.Replace('-', ':').ToUpperInvariant();
                    if (mac == "00:00:00:00:00:00" || mac == "FF:FF:FF:FF:FF:FF")
                        continue;
                    result.Add(new IPInfo { IpAddress = match.Groups["ip"].Value, MacAddress = mac });
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The entry for the MAC address (compared without separators and case); null when absent.
        /// </summary>
        public static IPInfo GetIpInfo(IEnumerable<IPInfo> ipInfos, string macAddress)
        {
            if (ipInfos == null || string.IsNullOrWhiteSpace(macAddress))
                return null;
            var wanted = Normalize(macAddress);
            return ipInfos.FirstOrDefault(i => Normalize(i.MacAddress) == wanted);
        }

        private static string Normalize(string mac)
        {
            return (mac ?? string.Empty).Replace(":", string.Empty).Replace("-", string.Empty).ToUpperInvariant();
        }
    }
}
