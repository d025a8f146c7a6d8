using System.Net;

namespace PrineMex.Utilities.Credentials
{
    public static class NetworkCredentialExtensions
    {
        /// <summary>
        /// The down-level logon name "DOMAIN\user"; the user name alone when the credential has no domain;
        /// null for no credential.
        /// </summary>
        public static string GetUsernameWithDomain(this NetworkCredential credential)
        {
            if (credential == null)
            {
                return null;
            }

            return string.IsNullOrEmpty(credential.Domain) ? credential.UserName : credential.Domain + "\\" + credential.UserName;
        }
    }
}
