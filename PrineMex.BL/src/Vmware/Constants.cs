using PrineMex.Domain.Constants;
using PrineMex.Domain.Enums;

namespace PrineMex.BL.Vmware
{
    /// <summary>
    /// The values the VMware guest save compares and writes.
    /// </summary>
    internal static class Constants
    {
        /// <summary>The scanner a MAC address found by VMware carries (AssetMacAddress.Scannedby).</summary>
        internal const ScannedBy Vmware = ScannedBy.Vmware;

        /// <summary>The configuration name a guest is stored under when the scan gave none (a placeholder).</summary>
        internal const string ErrorString = "[Constants.ErrorString]";

        internal static class Unique
        {
            /// <summary>The suffix of an asset unique made from an IP address (as Asset.CreateAssetUnique writes it).</summary>
            internal static readonly string IP = AssetConstants.GetAssetUniqueFormatSuffix(AssetConstants.AssetUniqueFormat.IpAddress);
        }

        internal static class VmWare
        {
            /// <summary>The local domain label a guest's domain name is stripped of ("corp.local" gives "corp").</summary>
            internal const string Local = ".local";

            /// <summary>The domain a guest with a host name but no domain gets.</summary>
            internal const string WorkGroup = "WORKGROUP";
        }
    }
}
