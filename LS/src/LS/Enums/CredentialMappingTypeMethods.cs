/*
 * Gives CredentialMappingType values their display text and the icon file name shown for each
 * mapping type.
 */
namespace LS.Enums
{
    public static class CredentialMappingTypeMethods
    {
        // The Description text (the name when there is none), for pages that import only LS.Enums.
        public static string GetDescription(this CredentialMappingType value)
        {
            return LS.Extensions.EnumExtension.GetDescription(value);
        }

        /// <summary>
        /// Returns a fixed icon file name per type; any unlisted value, including new enum members,
        /// gets network.png, a .png unlike the .gif used for IPRange.
        /// </summary>
        public static string GetIcon(this CredentialMappingType value)
        {
            switch (value)
            {
                case CredentialMappingType.IPRange:
                    return "network.gif";
                case CredentialMappingType.WindowsComputer:
                    return "evsuccess.png";
                case CredentialMappingType.WorkgroupOrDomain:
                    return "domain.gif";
                case CredentialMappingType.Aws:
                    return "cloud_aws16.png";
                case CredentialMappingType.Office365:
                    return "office365_16.png";
                case CredentialMappingType.Azure:
                    return "azure16.png";
                case CredentialMappingType.Intune:
                    return "intune16.png";
                default:
                    return "network.png";
            }
        }
    }
}
