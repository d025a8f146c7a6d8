using PrineMex.Utilities.Encryption;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// Holds the keys stored credentials are encrypted with.
    /// </summary>
    public interface ICredentialEncryptionManager
    {
        /// <summary>
        /// The encoder for the current key.
        /// </summary>
        PasswordEncoder CredentialEncryption { get; }

        /// <summary>
        /// The decoded value, or null when no held key decodes it.
        /// </summary>
        string TryDecodePassword(string encoded, int? keyHash);

        bool HasKeyForVersion(int version);
    }
}
