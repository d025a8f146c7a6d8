namespace PrineMex.Utilities.Encryption
{
    /// <summary>
    /// A password encoder together with the hash of the key it holds, so callers can tell whether
    /// a value stored with a given key hash can be decoded by it.
    /// </summary>
    public class PasswordEncoder : IPasswordEncoder
    {
        private readonly IPasswordEncoder _encoder;

        /// <summary>
        /// Null for the fixed built-in key.
        /// </summary>
        public int? KeyHash { get; }

        public PasswordEncoder(IPasswordEncoder encoder, int? keyHash)
        {
            _encoder = encoder ?? throw new ArgumentNullException(nameof(encoder));
            KeyHash = keyHash;
        }

        public string EncodePassword(string password)
        {
            return _encoder.EncodePassword(password);
        }

        /// <summary>
        /// Encodes and gives back the hash of the key used, to be stored beside the value for DecodePassword.
        /// </summary>
        public string EncodePassword(string password, out int? keyHash)
        {
            keyHash = KeyHash;
            return EncodePassword(password);
        }

        public string DecodePassword(string encoded, int? keyHash)
        {
            return _encoder.DecodePassword(encoded, keyHash);
        }

        public bool CanDecodeWithKeyHash(int? keyHash)
        {
            return keyHash == KeyHash;
        }
    }
}
