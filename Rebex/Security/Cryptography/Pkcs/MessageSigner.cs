namespace Rebex.Security.Cryptography.Pkcs
{
    using System;
    using Rebex.Security.Certificates;

    /// <summary>
    /// Represents a signer. This is a convenience class which encapsulates key pair and hash algorithm
    /// together.
    /// </summary>
    internal class MessageSigner
    {
        private readonly Certificate _certificate;
        private readonly AsymmetricKeyAlgorithm _key;
        private readonly AlgorithmIdentifier _algorithm;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageSigner"/> class.
        /// </summary>
        /// <param name="hashAlgorithm">The hash algorithm.</param>
        /// <param name="keyAlgorithm">The key algorithm.</param>
        private MessageSigner(SignatureHashAlgorithm hashAlgorithm, KeyAlgorithm keyAlgorithm)
        {
            // The hash and key algorithms are combined once, at construction. Sign reads its hash
            // inputs back from this identifier through GetHashingAlgorithmId and IN, not from the constructor
            // arguments.
            _algorithm = AlgorithmIdentifier.CreateSignatureAlgorithmIdentifier(hashAlgorithm, keyAlgorithm);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageSigner"/> class.
        /// </summary>
        /// <param name="hashAlgorithm">The hash algorithm.</param>
        /// <param name="keyAlgorithm">The key algorithm.</param>
        public MessageSigner(SignatureHashAlgorithm hashAlgorithm, AsymmetricKeyAlgorithm keyAlgorithm)
            : this(hashAlgorithm, GetKeyAlgorithm(keyAlgorithm))
        {
            // GetKeyAlgorithm has already run in the chained call, so a null key throws
            // ArgumentNullException before this assignment.
            this._key = keyAlgorithm;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageSigner"/> class.
        /// </summary>
        /// <param name="hashAlgorithm">The hash algorithm.</param>
        /// <param name="certificate">The certificate.</param>
        public MessageSigner(SignatureHashAlgorithm hashAlgorithm, Certificate certificate)
            : this(hashAlgorithm, certificate.KeyAlgorithm)
        {
            // A null certificate throws NullReferenceException in the chained call. Only
            // _certificate is set here and _key stays null, so Sign uses the certificate and
            // GetPrivateKey and GetPublicKey cannot be used on this instance.
            this._certificate = certificate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageSigner"/> class.
        /// </summary>
        /// <param name="hashAlgorithm">The hash algorithm.</param>
        /// <param name="keyAlgorithm">The key algorithm.</param>
        /// <param name="keySize">The key size.</param>
        public MessageSigner(SignatureHashAlgorithm hashAlgorithm, KeyAlgorithm keyAlgorithm, int keySize)
            : this(hashAlgorithm, keyAlgorithm)
        {
            // A fresh key pair of keySize bits is generated for every instance built this way. The
            // chained constructor has already called HN before the switch below rejects anything
            // other than RSA or DSA.
            this._key = new AsymmetricKeyAlgorithm();

            AsymmetricKeyAlgorithmId id;
            switch( keyAlgorithm )
            {
                case KeyAlgorithm.RSA:
                    id = AsymmetricKeyAlgorithmId.RSA;
                    break;

                case KeyAlgorithm.DSA:
                    id = AsymmetricKeyAlgorithmId.DSA;
                    break;

                default:
                    throw ArgumentExceptionHelper.CreateOutOfRange("keyAlgorithm", keyAlgorithm, "Unsupported key algorithm.");
            }

            this._key.GenerateKey(id, keySize);
        }

        /// <summary>
        /// Gets the signer algorithm identifier.
        /// </summary>
        public AlgorithmIdentifier Algorithm
        {
            get
            {
                return this._algorithm;
            }
        }

        private static KeyAlgorithm GetKeyAlgorithm(AsymmetricKeyAlgorithm keyAlgorithm)
        {
            if (keyAlgorithm == null)
                throw new ArgumentNullException("key");

            // Only RSA and DSA have a KeyAlgorithm counterpart, matching the switch in the keySize
            // constructor. Any other id throws.
            switch (keyAlgorithm.Algorithm)
            {
                case AsymmetricKeyAlgorithmId.RSA:
                    return KeyAlgorithm.RSA;

                case AsymmetricKeyAlgorithmId.DSA:
                    return KeyAlgorithm.DSA;

                default:
                    throw ArgumentExceptionHelper.CreateOutOfRange("keyAlgorithm", keyAlgorithm.Algorithm, "Unsupported key algorithm.");
            }
        }

        /// <summary>
        /// Gets the private key info.
        /// </summary>
        /// <returns>A <see cref="PrivateKeyInfo"/> object.</returns>
        public PrivateKeyInfo GetPrivateKey()
        {
            return this._key.GetPrivateKey();
        }

        /// <summary>
        /// Gets the public key info.
        /// </summary>
        /// <returns>A <see cref="PublicKeyInfo"/> object.</returns>
        public PublicKeyInfo GetPublicKey()
        {
            return this._key.GetPublicKey();
        }

        /// <summary>
        /// Signs the message using the specified certificate. If certificate was not specified when
        /// the object was created the key algorithm is used instead.
        /// </summary>
        /// <param name="message">The message to sign. It should contain attributes to sign, if required.</param>
        /// <returns>The signature.</returns>
        public byte[] Sign(byte[] message)
        {
            // The whole message is hashed here, so callers pass the content or signed attributes
            // themselves, never a precomputed digest.
            var hash = HashingAlgorithm.ComputeHash(this._algorithm.GetHashingAlgorithmId(), message);
            SignatureHashAlgorithm hashAlgorithm = this._algorithm.GetHashAlgorithmType();

            // When a certificate was supplied it always takes precedence over _key.
            if (this._certificate != null)
                return this._certificate.SignHash(hash, hashAlgorithm, true);
            
            return this._key.SignHash(hash, hashAlgorithm);
        }
    }
}
