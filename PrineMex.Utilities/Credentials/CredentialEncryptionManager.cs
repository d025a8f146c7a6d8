using System.Security.Cryptography;
using PrineMex.Utilities.Encryption;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The keys stored credentials are encrypted with, as the console makes them: AES-128 with a key derived
    /// (PBKDF2, 10000 rounds) from the installation's key file (Key\Encryption.txt beside the program's folder),
    /// whose next four derived bytes are the key hash stored beside each value; a value stored without a key
    /// hash is under the fixed XTEA key. Pepper version 0 is the console's derivation (an all-zero salt); with
    /// the fixed pepper, version n salts the derivation with n, so each version has its own key and hash. The
    /// manager holds the keys of every version up to its own and decodes with the one whose hash a value names.
    /// </summary>
    public class CredentialEncryptionManager : ICredentialEncryptionManager
    {
        /// <summary>
        /// The newest pepper version this build has a key for.
        /// </summary>
        public const int LatestVersion = 1;

        private readonly PasswordEncoder _staticKey = new PasswordEncoder(new XTeaEncryption(true), null);
        private readonly List<PasswordEncoder> _keys = new List<PasswordEncoder>();

        public CredentialEncryptionManager(bool useFixedPepper, int version)
            : this(Path.Combine(AppContext.BaseDirectory, "..", "Key", "Encryption.txt"), useFixedPepper, version)
        {
        }

        public CredentialEncryptionManager(string keyFile, bool useFixedPepper, int version)
        {
            Version = useFixedPepper ? version : 0;
            var passPhrase = File.Exists(keyFile) ? File.ReadAllBytes(keyFile) : Array.Empty<byte>();
            if (passPhrase.Length > 0)
            {
                for (var v = Version; v >= 0; v--)
                    _keys.Add(Derive(passPhrase, v));
            }
            CredentialEncryption = _keys.FirstOrDefault() ?? _staticKey;
        }

        public int Version { get; }

        public PasswordEncoder CredentialEncryption { get; }

        public static bool HasKeyForVersion(int version) => version >= 0 && version <= LatestVersion;

        bool ICredentialEncryptionManager.HasKeyForVersion(int version) => version >= 0 && version <= Version;

        public string TryDecodePassword(string encoded, int? keyHash)
        {
            var key = keyHash == null ? _staticKey : _keys.FirstOrDefault(k => k.CanDecodeWithKeyHash(keyHash));
            if (key == null)
                return null;
            try
            {
                return key.DecodePassword(encoded, keyHash);
            }
            catch (Exception ex) when (ex is CryptographicException or FormatException or ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Decodes a value stored under the old manager's key and encodes it under this one's; gives back the
        /// new value and this manager's version, or the value unchanged with its version when the old key does
        /// not decode it.
        /// </summary>
        public (string, int?) Rotate(string encoded, int? batchVersion, CredentialEncryptionManager old)
        {
            var plain = old.TryDecodePassword(encoded, old.CredentialEncryption.KeyHash);
            return plain == null ? (encoded, batchVersion) : (CredentialEncryption.EncodePassword(plain), Version);
        }

        private static PasswordEncoder Derive(byte[] passPhrase, int version)
        {
            var salt = new byte[8];
            BitConverter.GetBytes((long)version).CopyTo(salt, 0);
            var derived = Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, 10000, HashAlgorithmName.SHA1, 20);
            var keyHash = BitConverter.ToInt32(derived, 16);
            return new PasswordEncoder(new AesEncryption(derived[..16], keyHash), keyHash);
        }
    }
}
