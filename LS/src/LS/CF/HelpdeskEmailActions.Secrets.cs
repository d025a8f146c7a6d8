using System.Web;

namespace LS.CF
{
    public static partial class HelpdeskEmailActions
    {
        /// <summary>
        /// A mail password in its stored form, encrypted as the accounts' and the credentials' passwords are
        /// (the site's CredentialEncryption), with the hash of the key it was encrypted with.
        /// </summary>
        public static string EncryptSecret(string plain, out int? keyHash)
        {
            var encryption = (CredentialEncryption)HttpContext.Current.Application["CredentialEncryption"];
            keyHash = encryption.credentialEncryptionHash;
            return encryption.CredentialEncryptionAlgorithm.EncodePassword(plain);
        }
    }
}
