using PrineMex.Domain.Aix;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.Domain.Scanning
{
    public partial class ScanningAsset : ILinux
    {
        public string AssetID { get; set; }
        public int AssetIdNumeric => int.TryParse(AssetID, out var id) ? id : 0;
        public string AssetUnique { get; set; }
        public string AssetName { get; set; }
        public AssetTypes AssetType { get; set; }
        public HostType? HostType { get; set; }
        public string IpAddress { get; set; }
        public string Mac { get; set; }
        public IMacAddressCollection MacAddresses { get; set; }
        public string SerialNumber { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string NetbiosName { get; set; }
        public string NetbiosDomain { get; set; }
        public string FQDN { get; set; }
        public string Domain { get; set; }
        public string UserDomain { get; set; }
        public string UserName { get; set; }
        public string ObjectID { get; set; }
        public string ScanDestination { get; set; }
        public ScanMethod ScanMethod { get; set; }
        public string ScanMethodDescription { get; set; }
        /// <summary>
        /// When the asset was last logged on to / tried by the scan that produced it.
        /// </summary>
        public DateTime LoggedOn { get; set; }
        public bool ScanSuccessful { get; set; }
        /// <summary>
        /// The asset is to be scanned on its IpAddress rather than on Domain\AssetName.
        /// </summary>
        public bool ScanOnIP { get; set; }
        public bool IsWin2000 { get; set; }
        public WmiInfo WmiInfo { get; set; } = new WmiInfo();
        public bool Is64Bit { get; set; }
        public bool PartOfDomain { get; set; }
        public bool IsVistaOrLater { get; set; }
        public bool IsPreWindowsVista => !IsVistaOrLater;
        /// <summary>The address the asset had before this scan (the stored one), for its credential mappings.</summary>
        public string OldIpAddress { get; set; }
        public KeyRing Credentials { get; set; } = new KeyRing();
        public string FtpHeader { get; set; }
        public string HttpServer { get; set; }
        public string HttpsServer { get; set; }
        public string HttpTitle { get; set; }
        public string SMTPHeader { get; set; }
        public string SSHServer { get; set; }
        public List<AixVitalProductData> AixVitalProductDatas { get; set; } = new List<AixVitalProductData>();
        public Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; } = new Dictionary<int, LastScannedField>();
        public LinuxScanResult LinuxScanResult { get; set; }

        /// <summary>
        /// Name and address as they appear in front of log lines, e.g. "PC01 (10.0.0.5)".
        /// </summary>
        public string LoggingDescription => string.IsNullOrEmpty(IpAddress) ? AssetName : $"{AssetName} ({IpAddress})";
    }
}
