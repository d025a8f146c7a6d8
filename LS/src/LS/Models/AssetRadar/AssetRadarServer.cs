using System;

namespace LS.Models.AssetRadar
{
    /// <summary>
    /// A scanning server as the Asset Radar servers page (Scanning/AssetRadar/Servers.aspx) lists it: the tsysASServers
    /// columns the service's Asset Radar job reads and sets (its mode, AssetRadarMode: 0 is Off; the driver's
    /// compatibility check and installation requests) and the packet sources it listens to.
    /// </summary>
    public class AssetRadarServer
    {
        public string Servername { get; set; }
        public string Version { get; set; }
        public int Mode { get; set; }
        public bool IsEnabled { get { return Mode != 0; } }
        public bool IsCompatible { get; set; }
        public DateTime? CompatibleLastScanned { get; set; }
        public bool CheckCompatibilityNow { get; set; }
        public bool InstallDriverNow { get; set; }
        public bool SupportErspan { get; set; }
        public bool SupportUdpTunnel { get; set; }
        public bool SupportDhcpRelay { get; set; }
    }
}
