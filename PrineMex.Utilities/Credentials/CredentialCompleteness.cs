using System.Security;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// Tells which data a cloud credential lacks before it is tried against its service: null when it holds
    /// everything the service's client needs, else the missing part in words.
    /// </summary>
    public static class CredentialCompleteness
    {
        /// <summary>
        /// AWS: the access key id in Username, the secret access key in Password.
        /// </summary>
        public static string DescribeMissingAwsData(ICredential credential)
        {
            return DescribeMissing(credential, "access key ID", "secret access key");
        }

        /// <summary>
        /// Azure: the tenant in Username, the application (client) id and its secret in Password.
        /// </summary>
        public static string DescribeMissingAzureData(ICredential credential)
        {
            return DescribeMissing(credential, "tenant ID", "client secret") ?? (credential.AzureApplicationId == null ? "application ID is missing" : null);
        }

        /// <summary>
        /// Intune: the tenant in Username, the Intune application id and its secret in Password.
        /// </summary>
        public static string DescribeMissingIntuneData(ICredential credential)
        {
            return DescribeMissing(credential, "tenant ID", "client secret") ?? (credential.IntuneApplicationId == null ? "application ID is missing" : null);
        }

        /// <summary>
        /// SCCM: the Windows account (user name and password) that reads the SMS provider.
        /// </summary>
        public static string DescribeMissingSccmData(ICredential credential)
        {
            return DescribeMissing(credential, "user name", "password");
        }

        private static string DescribeMissing(ICredential credential, string usernameMeaning, string passwordMeaning)
        {
            if (string.IsNullOrWhiteSpace(credential.Username))
                return usernameMeaning + " is missing";
            return IsEmpty(credential.Password) ? passwordMeaning + " is missing" : null;
        }

        private static bool IsEmpty(SecureString value) => value == null || value.Length == 0;
    }
}
