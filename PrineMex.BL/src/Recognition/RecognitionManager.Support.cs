using System;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.Recognition;

/// <summary>
/// The constants and static state the recognition manager's other part reads.
/// </summary>
public partial class RecognitionManager
{
    /// <summary>A MAC address as a capture without one gives it, stored under <see cref="NullMacReplacement"/>.</summary>
    private const string NullMac = "000000000000";

    private const string NullMacReplacement = "00:00:00:00:00:00";

    /// <summary>The device states sent with a recognition request.</summary>
    private const string DeviceLastSeenWithingTwoWeeks = "active";

    private const string DeviceLastSeenOverTwoWeeks = "inactive";

    static RecognitionManager()
    {
        // Every severity the service can rate is stored; CVE ids are kept encrypted.
        riskInsightSeverities = Enum.GetValues<RiskInsightSeverity>();
        riskInsightEncrypter = new PrineMex.Utilities.Encryption.DataEncryption();
    }
}

/// <summary>
/// The asset types the risk insight names.
/// </summary>
internal static class AssetTypeList
{
    public const AssetTypes Windows = AssetTypes.Windows;
    public const AssetTypes ManagerGroup = AssetTypes.ManagerGroup;
    public const AssetTypes ManagementPackDevice = AssetTypes.ManagementPackDevice;
    public const AssetTypes SnmpPrinter = AssetTypes.Printer;
}

internal static class RecognitionExtensions
{
    extension(Asset asset)
    {
        public bool IsWindows => asset.Assettype == AssetTypes.Windows;
    }

    public static bool Not(this bool value) => !value;

    public static bool IsAnyOf<T>(this T value, params T[] values) => values.Contains(value);
}
