namespace LS.Enums
{
    public static class CredentialMappingTypeMethods
    {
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
