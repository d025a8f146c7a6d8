/*
 * Maps FeatureErrorType values to display text and icon file names. The text comes from the
 * member's Description attribute through EnumExtension, and GetIcon picks an image file per member
 * with a switch.
 */
namespace LS.Enums
{
    public static class FeatureErrorTypeMethods
    {
        /// <summary>
        /// The feature's description: the path of its page on the vendor's site.
        /// </summary>
        public static string GetDescription(FeatureErrorType value)
        {
            // This has no this modifier, so it is called as
            // FeatureErrorTypeMethods.GetDescription(value). A member without a Description
            // attribute yields its own name.
            return LS.Extensions.EnumExtension.GetDescription(value);
        }

        public static string GetIcon(this FeatureErrorType value)
        {
            switch (value)
            {
                case FeatureErrorType.DalteLor:
                    return "DalteLor-Icon-32x32.png";
                case FeatureErrorType.CustomOID:
                    return "Custom-OID-Icon-32x32.png";
                case FeatureErrorType.Exchange:
                    return "Exchange-Server-Icon-48x48.png";
                case FeatureErrorType.Vcenter:
                    return "vCenter-Scanning-Icon-32x32.png";
                case FeatureErrorType.Citrix:
                    return "Citrix-Scanning-Icon-32x32.png";
                // Both asset-limit states share the error image.
                case FeatureErrorType.AssetsLimitReached:
                case FeatureErrorType.AssetsLimitExceeded:
                    return "Error24.png";
                case FeatureErrorType.Office365:
                    return "Office365-Icon-48x48.png";
                // Both cloud providers share one cloud-scanning image.
                case FeatureErrorType.Aws:
                case FeatureErrorType.Azure:
                    return "Cloud-Scanning-Icon-48x48.png";
                case FeatureErrorType.Intune:
                    return "Intune-Icon-48x48.png";
                case FeatureErrorType.PerformanceCounters:
                    return "Performance-Counters-Icon-48x48.png";
                case FeatureErrorType.SqlServerCluster:
                    return "Sql-Cluster-Icon-48x48.png";
                // Any member not listed above, and any undefined numeric value, gets the warning
                // image.
                default:
                    return "Warning32.png";
            }
        }
    }
}
