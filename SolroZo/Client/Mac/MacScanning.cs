using System;
using System.Linq;
using Ralvorix.Scanning.Mac.Model;

namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// The agent's scan of the Mac it runs on, through the data source's shell: the computer name
    /// (scutil), the time since boot (sysctl kern.boottime), the IPv4 address and the Ethernet
    /// addresses of the interfaces (ifconfig). A failing command leaves its field empty and is logged.
    /// </summary>
    public class MacScanning
    {
        private readonly DataSource _source;
        private readonly IScanLogging _logging;

        public MacScanning(DataSource source, IScanLogging logging)
        {
            _source = source;
            _logging = logging;
        }

        public MacScanResult ScanMacintoshLocal(IMac asset)
        {
            var result = new MacScanResult
            {
                AssetName = Read("scutil --get ComputerName"),
                IpAddress = asset.IpAddress
            };

            // kern.boottime reads "{ sec = 1700000000, usec = 0 } Mon Nov 14 ..."
            var bootTime = Read("sysctl -n kern.boottime");
            var seconds = bootTime.Split('=', ',').Skip(1).FirstOrDefault()?.Trim();
            if (long.TryParse(seconds, out var bootSeconds))
                result.Uptime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - bootSeconds;

            if (string.IsNullOrWhiteSpace(result.IpAddress))
                result.IpAddress = Read("ipconfig getifaddr en0");

            foreach (var mac in Read("ifconfig | awk '/ether /{print $2}'").Split('\n').Select(m => m.Trim()).Where(m => m.Length > 0).Distinct())
                result.MacAddresses.AddLast(mac);

            asset.IpAddress = result.IpAddress;
            return result;
        }

        private string Read(string command)
        {
            try
            {
                return (_source.RunCommand(command) ?? string.Empty).Trim();
            }
            catch (Exception e)
            {
                _logging.LogToFile(e, "Mac");
                return string.Empty;
            }
        }
    }
}
