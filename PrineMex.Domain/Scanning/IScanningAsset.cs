using PrineMex.Domain.Aix;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.Domain.Scanning
{
    /// <summary>
    /// An asset while it is being scanned: how to reach it, what is known of it so far and which
    /// credentials to try.
    /// </summary>
    public interface IScanningAsset : IHasLoggingDescription
    {
        /// <summary>
        /// The stored asset id as text (empty for an asset not stored yet); AssetIdNumeric is the
        /// same id as a number, 0 when there is none.
        /// </summary>
        string AssetID { get; set; }
        int AssetIdNumeric { get; }
        string AssetUnique { get; set; }
        string AssetName { get; set; }
        AssetTypes AssetType { get; set; }
        HostType? HostType { get; set; }
        string IpAddress { get; set; }
        string Mac { get; set; }
        IMacAddressCollection MacAddresses { get; set; }
        string SerialNumber { get; set; }
        string Model { get; set; }
        string Manufacturer { get; set; }
        string NetbiosName { get; set; }
        string NetbiosDomain { get; set; }
        string FQDN { get; set; }
        /// <summary>The scans that found the asset (its MAC address's FoundByLastScanTypeBitmask).</summary>
        ScannedBy ScannedBy { get; set; }
        string Domain { get; set; }
        string UserDomain { get; set; }
        string UserName { get; set; }
        string ObjectID { get; set; }
        /// <summary>
        /// The name or address the scan connects to.
        /// </summary>
        string ScanDestination { get; set; }
        ScanMethod ScanMethod { get; set; }
        string ScanMethodDescription { get; set; }
        bool ScanSuccessful { get; set; }
        bool IsWin2000 { get; set; }
        WmiInfo WmiInfo { get; set; }
        bool Is64Bit { get; set; }
        bool PartOfDomain { get; set; }
        bool IsVistaOrLater { get; set; }
        bool IsPreWindowsVista { get; }
        string OldIpAddress { get; set; }
        KeyRing Credentials { get; set; }
        string FtpHeader { get; set; }
        string HttpServer { get; set; }
        string HttpsServer { get; set; }
        string HttpTitle { get; set; }
        string SMTPHeader { get; set; }
        string SSHServer { get; set; }
        List<AixVitalProductData> AixVitalProductDatas { get; set; }
        Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; }
        /// <summary>This server's wait-time items by their code, as the Linux scan loads them.</summary>
        Dictionary<string, ScannedItemInterval> TblWaitTime { get; set; }
        /// <summary>The links to other assets the scan found (saved in tblAssetRelations).</summary>
        List<Relation> Relations { get; set; }
        /// <summary>The web servers the device answered on, with their HTTPS certificates' issuers and subjects.</summary>
        List<HttpData> HttpData { get; set; }
    }
}
