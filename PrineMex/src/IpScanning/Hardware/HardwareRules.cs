using System.Collections.Generic;
using System.Linq;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IpScanning.Hardware
{
    /// <summary>
    /// The special-hardware checks of Hardware.CheckSpecialHardware, each named after the product it finds: a check
    /// matches when the product's name stands (case-insensitively) in the device's answers it names (its web
    /// server's Server header or title, or its HTTPS certificates' issuers/subjects), and then types the asset.
    /// </summary>
    internal static class HardwareMatch
    {
        public static bool Match(IScanningAsset asset, IEnumerable<string> texts, string name, AssetTypes type, Func<bool> allowed = null)
        {
            if (!texts.Any(text => text != null && text.Contains(name, StringComparison.OrdinalIgnoreCase)) || allowed?.Invoke() == false)
                return false;
            asset.AssetType = type;
            return true;
        }

        /// <summary>The Server headers and titles of the device's web servers.</summary>
        public static IEnumerable<string> Headers(IScanningAsset asset) =>
            new[] { asset.HttpServer, asset.HttpsServer, asset.HttpTitle }.Concat(asset.HttpData.SelectMany(e => new[] { e.HttpServer, e.HttpTitle }));
    }

    public static class AssetScanGate
    {
        public static bool CheckSonos(IScanningAsset asset) =>
            HardwareMatch.Match(asset, HardwareMatch.Headers(asset).Append(asset.AssetName), "Sonos", AssetTypes.MusicSystem);
    }

    public static class ScanConfigRules
    {
        /// <summary>A smart TV names itself in its web pages or certificates; a type the console excludes is not given.</summary>
        public static bool CheckSmartTv(IScanningAsset asset, IScanConfig scanConfig, IDateTimeService dateTimeService, List<string> issuers, List<string> subjects) =>
            HardwareMatch.Match(asset, HardwareMatch.Headers(asset).Concat(issuers).Concat(subjects), "Smart TV", AssetTypes.SmartTv,
                () => !scanConfig.AssetIsExcludedOnAssetType(AssetTypes.SmartTv, asset.AssetName));
    }

    public static class Ups
    {
        /// <summary>A device that answered the UPS-MIB over SNMP is a UPS.</summary>
        public static bool CheckUps(IScanningAsset asset)
        {
            if (asset is not ScanningAsset { UpsSnmpInfo: not null })
                return false;
            asset.AssetType = AssetTypes.UPS;
            return true;
        }
    }

    public static class HardwareDetectionRules
    {
        public static bool CheckUniFi(IScanningAsset asset) => HardwareMatch.Match(asset, HardwareMatch.Headers(asset), "UniFi", AssetTypes.WirelessAccessPoint);

        public static bool CheckUniFiControllerName(IScanningAsset asset, List<string> subjects) => HardwareMatch.Match(asset, subjects, "UniFi", AssetTypes.Networkdevice);

        public static bool CheckSynologyWorkStationName(IScanningAsset asset, List<string> issuers) => HardwareMatch.Match(asset, issuers, "Synology", AssetTypes.NAS);

        public static bool CheckIotas(IScanningAsset asset) => HardwareMatch.Match(asset, HardwareMatch.Headers(asset), "IOTAS", AssetTypes.HomeAutomation);

        public static bool CheckIotasByCertificate(IScanningAsset asset, List<string> issuers) => HardwareMatch.Match(asset, issuers, "IOTAS", AssetTypes.HomeAutomation);

        public static bool CheckWiFiByHeader(IScanningAsset asset) => HardwareMatch.Match(asset, HardwareMatch.Headers(asset), "WiFi", AssetTypes.WirelessAccessPoint);

        public static bool CheckSynology(IScanningAsset asset) => HardwareMatch.Match(asset, HardwareMatch.Headers(asset), "Synology", AssetTypes.NAS);

        public static bool CheckClearOne(IScanningAsset asset, List<string> issuers) => HardwareMatch.Match(asset, issuers, "ClearOne", AssetTypes.MediaSystem);

        public static bool CheckClearOneByHeader(IScanningAsset asset) => HardwareMatch.Match(asset, HardwareMatch.Headers(asset), "ClearOne", AssetTypes.MediaSystem);

        public static bool CheckAngryBirds(IScanningAsset asset, List<string> issuers) => HardwareMatch.Match(asset, issuers, "Angry Birds", AssetTypes.GameDevice);

        public static bool CheckWls(IScanningAsset asset, List<string> issuers) => HardwareMatch.Match(asset, issuers, "WLS", AssetTypes.WirelessAccessPoint);
    }
}
