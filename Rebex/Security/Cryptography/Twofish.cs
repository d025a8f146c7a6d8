/*
 * Exposes the Twofish block cipher through the .NET SymmetricAlgorithm model. The abstract base
 * sets the key and block size rules, and Create returns the managed implementation, which accepts
 * only some cipher and padding modes. Each encryptor or decryptor checks the key and IV through
 * CryptoHelper, then wraps a TwofishEngine built from the key in a BlockCipherTransform.
 */
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Twofish : SymmetricAlgorithm
    {
        protected Twofish()
        {
            // The default key is 192 bits, so GenerateKey yields 24 bytes unless KeySize is
            // changed.
            this.KeySizeValue = 192;
            this.BlockSizeValue = 128;
            // A 64-bit step allows only 128, 192 or 256-bit keys.
            this.LegalKeySizesValue = (new[] { new KeySizes(128, 256, 64) });
            this.LegalBlockSizesValue = (new[] { new KeySizes(128, 128, 0) });
        }

        public static Twofish Create()
        {
            return new TwofishManaged();
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class TwofishManaged : Twofish
    {
        public TwofishManaged()
            : this(false)
        {
        }

        /// <summary>
        /// Only this internal constructor can pass true and skip the check; the public constructor
        /// always runs it and throws when FIPS-only mode is on.
        /// </summary>
        internal TwofishManaged(bool skipFipsCheck)
        {
            if (!skipFipsCheck)
            {
                if (CryptoHelper.UseFipsAlgorithmsOnly)
                {
                    throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
                }
            }
        }

        public override void GenerateIV()
        {
            // Turns bits into bytes: a 128-bit block gives a 16-byte IV.
            this.IVValue = CryptoHelper.GenerateRandomBytes(this.BlockSizeValue >> 3);
        }

        public override void GenerateKey()
        {
            this.KeyValue = CryptoHelper.GenerateRandomBytes(this.KeySizeValue >> 3);
        }

        public override CipherMode Mode
        {
            get
            {
                return this.ModeValue;
            }

            set
            {
                // Any mode other than CBC or ECB throws and leaves the current mode unchanged.
                switch (value)
                {
                    case CipherMode.CBC:
                    case CipherMode.ECB:
                        this.ModeValue = value;
                        break;

                    default:
                        throw new CryptographicException(string.Format("Mode {0} not supported.", value));
                }
            }
        }

        public override PaddingMode Padding
        {
            get
            {
                return this.PaddingValue;
            }

            set
            {
                switch (value)
                {
                    case PaddingMode.None:
                    case PaddingMode.PKCS7:
                    case PaddingMode.Zeros:
                        this.PaddingValue = value;
                        break;

                    default:
                        throw new CryptographicException(string.Format("Padding mode {0} not supported.", value));
                }
            }
        }

        public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // Key and IV are passed by ref, so the helper can replace them before the engine sees
            // them.
            CryptoHelper.ValidateKeyAndIV(ref rgbKey, ref rgbIV, this.KeySizeValue, this.BlockSizeValue, this.ModeValue, this.LegalKeySizesValue);
            // The transform gets the mode and padding in force now, so later changes to Mode or
            // Padding do not affect it; true marks encryption.
            return new BlockCipherTransform(new TwofishEngine(rgbKey), rgbIV, this.ModeValue, this.PaddingValue, true);
        }

        public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
        {
            CryptoHelper.ValidateKeyAndIV(ref rgbKey, ref rgbIV, this.KeySizeValue, this.BlockSizeValue, this.ModeValue, this.LegalKeySizesValue);
            // The same as CreateEncryptor, except false selects decryption.
            return new BlockCipherTransform(new TwofishEngine(rgbKey), rgbIV, this.ModeValue, this.PaddingValue, false);
        }
    }
}
