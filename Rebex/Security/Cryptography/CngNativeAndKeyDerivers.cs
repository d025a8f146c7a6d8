/*
 * Wraps the Windows CNG (bcrypt) API in safe handles, P/Invoke declarations and constants, and
 * builds two users on top of it: a key material deriver and an EC key base class.
 * CngKeyMaterialDeriver holds a private and a public key handle. For each derivation it runs a
 * fresh secret agreement, packs the chosen options into KDF parameter buffers and calls
 * BCryptDeriveKey twice, first for the size and then for the bytes. EcCngAlgorithm tracks whether
 * a public or a private key is loaded and enforces that only one key is ever loaded. It converts
 * between DER-encoded EC keys or 0x04-prefixed points and the CNG ECC blob layout: magic,
 * coordinate length, X, Y and an optional private scalar. Nonzero statuses from derivation and
 * agreement become CryptographicException through CheckStatus.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;
using Rebex.IO;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// SuppressUnmanagedCodeSecurity drops the per-call stack walk for unmanaged code permission on
    /// every P/Invoke declared in this class.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal class CngNative
    {
        /// <summary>
        /// The base constructor passes ownsHandle true, so SafeHandle calls the subclass
        /// ReleaseHandle exactly once, when the handle is disposed or finalized.
        /// </summary>
        [SecurityCritical]
        public abstract class BCryptHandle : SafeHandle
        {
            public BCryptHandle()
                : base(IntPtr.Zero, true)
            {
            }

            public override bool IsInvalid
            {
                [SecurityCritical]
                get
                {
                    // Only zero counts as invalid here, unlike HGlobalHandle, which also treats -1
                    // as invalid.
                    return handle == IntPtr.Zero;
                }
            }
        }

        [SecurityCritical]
        public sealed class AlgorithmHandle : CngNative.BCryptHandle
        {
            public AlgorithmHandle()
            {
            }
            [SecurityCritical]
            [SuppressUnmanagedCodeSecurity]
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            protected sealed override bool ReleaseHandle()
            {
                // Returning false when the close call reports a nonzero status tells the
                // SafeHandle infrastructure that the release failed.
                uint num = CngNative.CloseAlgorithmProvider(handle, 0);
                return num == 0;
            }
        }

        [SecurityCritical]
        public sealed class KeyHandle : CngNative.BCryptHandle
        {
            public KeyHandle()
            {
            }
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            [SecurityCritical]
            [SuppressUnmanagedCodeSecurity]
            protected sealed override bool ReleaseHandle()
            {
                // Success only for status 0, as in the other BCryptHandle subclasses.
                uint num = CngNative.DestroyKey(handle);
                return num == 0;
            }
        }

        [SecurityCritical]
        public sealed class SecretHandle : CngNative.BCryptHandle
        {
            public SecretHandle()
            {
            }
            [SuppressUnmanagedCodeSecurity]
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            [SecurityCritical]
            protected sealed override bool ReleaseHandle()
            {
                // DestroySecret takes the raw pointer because the SafeHandle is already being torn
                // down at this point.
                uint num = CngNative.DestroySecret(handle);
                return num == 0;
            }
        }

        /// <summary>
        /// Takes ownership of unmanaged memory passed to the constructor and frees it with
        /// FreeHGlobal, so that memory must come from the HGlobal allocator; zero and -1 are never
        /// freed.
        /// </summary>
        [SecurityCritical]
        public sealed class HGlobalHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            public HGlobalHandle(IntPtr memory)
                : base(true)
            {
                SetHandle(memory);
            }
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            [SecurityCritical]
            [SuppressUnmanagedCodeSecurity]
            protected override bool ReleaseHandle()
            {
                Marshal.FreeHGlobal(handle);
                // FreeHGlobal reports no status, so release always counts as successful.
                return true;
            }
        }

        [SecurityCritical]
        public sealed class HashHandle : CngNative.BCryptHandle
        {
            public HashHandle()
            {
            }
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            [SecurityCritical]
            [SuppressUnmanagedCodeSecurity]
            protected sealed override bool ReleaseHandle()
            {
                // Success only when DestroyHash returns status 0.
                uint num = CngNative.DestroyHash(handle);
                return num == 0;
            }
        }

        public enum ProtocolVersion : int
        {
            None = 0,
            Ssl20 = 2,
            Ssl30 = 768,
            Tls10 = 769,
            Tls = 769,
            Tls11 = 770,
            Tls12 = 771,
            Dtls10 = 65279
        }

        /// <summary>
        /// Managed mirror of the fixed header of a CNG ECC key blob: the magic value, then the key
        /// size field, with the key bytes following in the blob itself.
        /// </summary>
        public struct EccKeyBlob
        {
            public BlobMagic Magic;
            public int KeySize;
            public enum BlobMagic : uint
            {
                EcdhPublicP256 = 827016005u,
                EcdhPrivateP256 = 843793221u,
                EcdhPublicP384 = 860570437u,
                EcdhPrivateP384 = 877347653u,
                EcdhPublicP521 = 894124869u,
                EcdhPrivateP521 = 910902085u,
                EcdsaPublicP256 = 827540293u,
                EcdsaPrivateP256 = 844317509u,
                EcdsaPublicP384 = 861094725u,
                EcdsaPrivateP384 = 877871941u,
                EcdsaPublicP521 = 894649157u,
                EcdsaPrivateP521 = 911426373u
            }
        }

        /// <summary>
        /// Type codes written into Buffer.Type to tell BCryptDeriveKey what each parameter buffer
        /// holds; CngKdfParameter items carry one of these.
        /// </summary>
        public enum KdfBufferType : int
        {
            HashAlgorithm = 0,
            SecretPrepend = 1,
            SecretAppend = 2,
            HmacKey = 3,
            TlsPrfLabel = 4,
            TlsPrfSeed = 5,
            SecretHandle = 6,
            TlsPrfProtocol = 7,
            AlgorithmId = 8,
            PartyUInfo = 9,
            PartyVInfo = 10,
            SuppPubInfo = 11,
            SuppPrivInfo = 12,
            Label = 13,
            Context = 14,
            Salt = 15,
            IterationCount = 16
        }

        /// <summary>
        /// One native KDF parameter: Length bytes at Data, of kind Type; Data must point at memory
        /// that stays valid until the DeriveKey call returns.
        /// </summary>
        public struct Buffer
        {
            public int Length;
            public CngNative.KdfBufferType Type;
            public IntPtr Data;
        }

        /// <summary>
        /// Descriptor handed to DeriveKey: Version is BufferVersion (0), and Count is the number of
        /// Buffer entries in the array at Buffers.
        /// </summary>
        public struct BufferDesc
        {
            public uint Version;
            public int Count;
            public IntPtr Buffers;
        }
        /// <summary>
        /// KDF names passed as the kdf argument of DeriveKey; DeriveKeyMaterial compares
        /// KeyDerivationFunction against these same literals.
        /// </summary>
        public const string KdfHash = "HASH";

        public const string KdfHmac = "HMAC";

        public const string KdfTlsPrf = "TLS_PRF";

        public const string KdfSp80056aConcat = "SP800_56A_CONCAT";

        /// <summary>
        /// Blob type names passed as blobType to ImportKey, ImportKeyPair and ExportKey.
        /// </summary>
        public const string PublicBlob = "PUBLICBLOB";

        public const string PrivateBlob = "PRIVATEBLOB";

        public const string DhPublicBlob = "DHPUBLICBLOB";

        public const string DhPrivateBlob = "DHPRIVATEBLOB";

        public const string CapiDhPublicBlob = "CAPIDHPUBLICBLOB";

        public const string CapiDhPrivateBlob = "CAPIDHPRIVATEBLOB";

        public const string DsaPublicBlob = "DSAPUBLICBLOB";

        public const string DsaPrivateBlob = "DSAPRIVATEBLOB";

        public const string CapiDsaPublicBlob = "CAPIDSAPUBLICBLOB";

        public const string CapiDsaPrivateBlob = "CAPIDSAPRIVATEBLOB";

        public const string V2CapiDsaPublicBlob = "V2CAPIDSAPUBLICBLOB";

        public const string V2CapiDsaPrivateBlob = "V2CAPIDSAPRIVATEBLOB";

        public const string EccPublicBlob = "ECCPUBLICBLOB";

        public const string CapiPublicBlob = "CAPIPUBLICBLOB";

        public const string CapiPrivateBlob = "CAPIPRIVATEBLOB";

        public const string EccPrivateBlob = "ECCPRIVATEBLOB";

        public const string RsaPublicBlob = "RSAPUBLICBLOB";

        public const string RsaPrivateBlob = "RSAPRIVATEBLOB";

        public const string RsaFullPrivateBlob = "RSAFULLPRIVATEBLOB";

        /// <summary>
        /// Algorithm identifiers passed as algorithmId to OpenAlgorithmProvider.
        /// </summary>
        public const string Algorithm3Des = "3DES";

        public const string Algorithm3Des112 = "3DES_112";

        public const string AlgorithmAes = "AES";

        public const string AlgorithmAesCmac = "AES-CMAC";

        public const string AlgorithmAesGmac = "AES-GMAC";

        public const string AlgorithmCapiKdf = "CAPI_KDF";

        public const string AlgorithmDes = "DES";

        public const string AlgorithmDesx = "DESX";

        public const string AlgorithmDh = "DH";

        public const string AlgorithmDsa = "DSA";

        public const string AlgorithmEcdhP256 = "ECDH_P256";

        public const string AlgorithmEcdhP384 = "ECDH_P384";

        public const string AlgorithmEcdhP521 = "ECDH_P521";

        public const string AlgorithmEcdsaP256 = "ECDSA_P256";

        public const string AlgorithmEcdsaP384 = "ECDSA_P384";

        public const string AlgorithmEcdsaP521 = "ECDSA_P521";

        public const string AlgorithmMd2 = "MD2";

        public const string AlgorithmMd4 = "MD4";

        public const string AlgorithmMd5 = "MD5";

        public const string AlgorithmRc2 = "RC2";

        public const string AlgorithmRc4 = "RC4";

        public const string AlgorithmRng = "RNG";

        public const string AlgorithmDualEcRng = "DUALECRNG";

        public const string AlgorithmFips186DsaRng = "FIPS186DSARNG";

        public const string AlgorithmRsa = "RSA";

        public const string AlgorithmRsaSign = "RSA_SIGN";

        public const string AlgorithmSha1 = "SHA1";

        public const string AlgorithmSha256 = "SHA256";

        public const string AlgorithmSha384 = "SHA384";

        public const string AlgorithmSha512 = "SHA512";

        public const string AlgorithmSp800108CtrHmac = "SP800_108_CTR_HMAC";

        public const string AlgorithmSp80056aConcat = "SP800_56A_CONCAT";

        public const string AlgorithmPbkdf2 = "PBKDF2";

        /// <summary>
        /// CheckStatus and every ReleaseHandle override treat zero as the only success value.
        /// </summary>
        public const uint StatusSuccess = 0u;

        /// <summary>
        /// Flag for OpenAlgorithmProvider that opens a hash provider for HMAC use.
        /// </summary>
        public const int AlgHandleHmacFlag = 8;

        public const int BufferVersion = 0;

        public const int KeyDataBlobMagic = 1296188491;

        public const int KeyDataBlobVersion1 = 1;

        public const string KeyDataBlob = "KeyDataBlob";

        public const string HashDigestLengthProperty = "HashDigestLength";

        public const uint StatusInvalidSignature = 3221266432u;

        /// <summary>
        /// Takes a raw IntPtr rather than a KeyHandle because KeyHandle.ReleaseHandle calls it
        /// while the SafeHandle itself is being released.
        /// </summary>
        [DllImport("Bcrypt.dll", EntryPoint = "BCryptDestroyKey", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint DestroyKey(IntPtr key);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptOpenAlgorithmProvider", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint OpenAlgorithmProvider(out CngNative.AlgorithmHandle algorithm, string algorithmId, string implementation, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptCloseAlgorithmProvider", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint CloseAlgorithmProvider(IntPtr algorithm, int flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptFinalizeKeyPair", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint FinalizeKeyPair(CngNative.KeyHandle key, uint flags);

        /// <summary>
        /// Calling with a null output and zero outputLength returns only the required size in
        /// resultLength, the same two-step pattern DeriveFromSecret uses with DeriveKey.
        /// </summary>
        [DllImport("Bcrypt.dll", EntryPoint = "BCryptExportKey", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint ExportKey(CngNative.KeyHandle key, CngNative.KeyHandle exportKey, [MarshalAs(UnmanagedType.LPWStr)] string blobType, [Out][MarshalAs(UnmanagedType.LPArray)] byte[] output, uint outputLength, out uint resultLength, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptImportKey", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint ImportKey(CngNative.AlgorithmHandle algorithm, CngNative.KeyHandle importKey, [MarshalAs(UnmanagedType.LPWStr)] string blobType, out CngNative.KeyHandle key, byte[] keyObject, int keyObjectLength, byte[] input, int inputLength, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptImportKeyPair", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint ImportKeyPair(CngNative.AlgorithmHandle algorithm, CngNative.KeyHandle importKey, [MarshalAs(UnmanagedType.LPWStr)] string blobType, out CngNative.KeyHandle key, byte[] input, int inputLength, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptSecretAgreement", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint SecretAgreement(CngNative.KeyHandle privateKey, CngNative.KeyHandle publicKey, out CngNative.SecretHandle secret, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptDestroySecret", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint DestroySecret(IntPtr secret);

        /// <summary>
        /// BufferDesc goes by reference, and the memory behind its Buffers pointer and each
        /// Buffer.Data must stay valid for the whole call.
        /// </summary>
        [DllImport("Bcrypt.dll", EntryPoint = "BCryptDeriveKey", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint DeriveKey(CngNative.SecretHandle secret, string kdf, [In] ref CngNative.BufferDesc parameters, [Out][MarshalAs(UnmanagedType.LPArray)] byte[] derivedKey, uint derivedKeyLength, out uint resultLength, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptGenerateKeyPair", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint GenerateKeyPair(CngNative.AlgorithmHandle algorithm, out CngNative.KeyHandle key, int length, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptCreateHash", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint CreateHash(CngNative.AlgorithmHandle algorithm, out CngNative.HashHandle hash, byte[] hashObject, int hashObjectLength, byte[] secret, int secretLength, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptHashData", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint HashData(CngNative.HashHandle hash, byte[] input, int inputLength, uint flags);

        /// <summary>
        /// SizeParamIndex 2 ties the marshaled array length to outputLength, which has to equal the
        /// digest length of the hash object.
        /// </summary>
        [DllImport("Bcrypt.dll", EntryPoint = "BCryptFinishHash", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint FinishHash(CngNative.HashHandle hash, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] output, int outputLength, uint flags);

        /// <summary>
        /// Writes the property value into output and its size into resultLength; property names
        /// such as HashDigestLengthProperty go in the property argument.
        /// </summary>
        [DllImport("Bcrypt.dll", EntryPoint = "BCryptGetProperty", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetProperty(CngNative.HashHandle obj, string property, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputLength, ref int resultLength, int flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptDestroyHash", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint DestroyHash(IntPtr hash);

        /// <summary>
        /// A mismatch is reported through the returned status, not an exception, so callers decide
        /// how to treat a nonzero result.
        /// </summary>
        [DllImport("Bcrypt.dll", EntryPoint = "BCryptVerifySignature", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint VerifySignature(CngNative.KeyHandle key, IntPtr paddingInfo, byte[] hash, int hashLength, byte[] signature, int signatureLength, uint flags);

        [DllImport("Bcrypt.dll", EntryPoint = "BCryptSignHash", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint SignHash(CngNative.KeyHandle key, IntPtr paddingInfo, byte[] input, int inputLength, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)] byte[] output, int outputLength, out int resultLength, uint flags);

        /// <summary>
        /// Any nonzero status throws with the code as eight hex digits; for example, status 5 gives
        /// "CNG error (0x00000005).", and zero returns silently.
        /// </summary>
        public static void CheckStatus(uint status)
        {
            if (status != 0)
            {
                throw new CryptographicException(string.Format("CNG error (0x{0:X8}).", status));
            }
        }
    }

    /// <summary>
    /// The internal constructor lets only this assembly derive from the public type. Dispose() runs
    /// Dispose(true) and suppresses finalization, while the finalizer runs Dispose(false).
    /// </summary>
    [ComVisible(false)]
    public abstract class KeyMaterialDeriver : IDisposable
    {
        // This method derives key material according to the specified options.
        public abstract byte[] DeriveKeyMaterial(KeyDerivationOptions options);

        internal KeyMaterialDeriver()
        {
        }

        /// <summary>
        /// Runs only when Dispose was never called; passing false tells subclasses not to touch
        /// other managed objects.
        /// </summary>
        ~KeyMaterialDeriver()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer would only repeat cleanup that Dispose(true) has already done.
            GC.SuppressFinalize(this);
        }

        // Dispose method implementation. Inheritors of KeyMaterialDeriver can override this method.
        internal virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Rebex.Security
{
    // Key material deriver based on the CNG BCryptDeriveKey function.
    [SecuritySafeCritical]
    internal class CngKeyMaterialDeriver : KeyMaterialDeriver
    {
        /// <summary>
        /// DeriveTlsPrf rejects any seed whose length is not exactly this value.
        /// </summary>
        private const int TlsPrfSeedLength = 64;
        /// <summary>
        /// Both key handles are stored as given, and every derivation runs a new agreement between
        /// them.
        /// </summary>
        private readonly CngNative.KeyHandle publicKey;
        private readonly CngNative.KeyHandle privateKey;
        // agreement secret
        private CngNative.SecretHandle secret;

        /// <summary>
        /// Performs no null checks; bad handles surface only when GetSecret calls SecretAgreement.
        /// </summary>
        public CngKeyMaterialDeriver(CngNative.KeyHandle privateKey, CngNative.KeyHandle publicKey)
        {
            this.privateKey = privateKey;
            this.publicKey = publicKey;
        }

        [SecuritySafeCritical]
        private void ReleasePublicKey()
        {
            // Only the public key handle is released when the deriver is disposed; the private key
            // handle is not disposed by this class.
            this.publicKey.Dispose();
        }

        /// <summary>
        /// The finalizer path (disposing false) skips the release and leaves the public key handle
        /// to its own SafeHandle finalization.
        /// </summary>
        internal override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleasePublicKey();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds parameters in the order hash algorithm, prepend, append, HMAC key; the using
        /// block disposes the agreed secret even when derivation throws.
        /// </summary>
        private byte[] DeriveHmac(KeyDerivationOptions options)
        {
            using (CngNative.SecretHandle agreedSecret = this.GetSecret())
            {
                List<CngKdfParameter> list = new List<CngKdfParameter>();
                AddHashAlgorithm(options, list);
                AddSecretPrepend(options, list);
                AddSecretAppend(options, list);
                // A null HmacKey and an empty one are treated alike: no HmacKey buffer is added.
                if (options.HmacKey != null)
                {
                    if (options.HmacKey.Length != 0)
                    {
                        CngKdfParameter item = new CngKdfParameter(CngNative.KdfBufferType.HmacKey, options.HmacKey);
                        list.Add(item);
                    }
                }
                byte[] result = CngKeyMaterialDeriver.DeriveFromSecret(list, agreedSecret, "HMAC");
                return result;
            }
        }

        /// <summary>
        /// Uses options.Data as the PRF label and options.Secret as the seed; both are validated
        /// before any agreement runs, so bad input costs no native work.
        /// </summary>
        private byte[] DeriveTlsPrf(KeyDerivationOptions options)
        {
            if (options.Data == null || options.Data.Length == 0)
            {
                throw new CryptographicException("Label required.");
            }
            // For example, a null, 63-byte or 65-byte seed throws "Invalid seed.", and only 64
            // bytes pass.
            if (options.Secret == null || options.Secret.Length != CngKeyMaterialDeriver.TlsPrfSeedLength)
            {
                throw new CryptographicException("Invalid seed.");
            }
            using (CngNative.SecretHandle agreedSecret = this.GetSecret())
            {
                List<CngKdfParameter> list = new List<CngKdfParameter>();
                CngKdfParameter item = new CngKdfParameter(CngNative.KdfBufferType.TlsPrfLabel, options.Data);
                CngKdfParameter item2 = new CngKdfParameter(CngNative.KdfBufferType.TlsPrfSeed, options.Secret);
                list.AddRange(new CngKdfParameter[]
                {
                    item,
                    item2
                });
                // A version of 0 omits the protocol buffer; any other value is passed to CNG as
                // the TLS protocol parameter.
                if (options.Version != 0)
                {
                    CngKdfParameter item3 = new CngKdfParameter(CngNative.KdfBufferType.TlsPrfProtocol, options.Version);
                    list.Add(item3);
                }
                // The hash algorithm buffer comes after label, seed and protocol, and is omitted
                // when HashAlgorithm is zero.
                AddHashAlgorithm(options, list);
                byte[] result = CngKeyMaterialDeriver.DeriveFromSecret(list, agreedSecret, "TLS_PRF");
                return result;
            }
        }

        /// <summary>
        /// CngKdfParameterList turns the managed parameters into native buffers. Its descriptor
        /// must stay valid across both DeriveKey calls, and the finally block disposes the list
        /// whether derivation succeeds or throws.
        /// </summary>
        private static byte[] DeriveFromSecret(List<CngKdfParameter> parameters, CngNative.SecretHandle agreedSecret, string kdf)
        {
            CngKdfParameterList bufferList = new CngKdfParameterList(parameters);
            byte[] result;
            try
            {
                CngNative.BufferDesc desc = bufferList.GetDescriptor();
                uint size;
                // The first call passes a null buffer and zero length so CNG reports only the
                // output size; for example, a reported 48 leads to a 48-byte array on the next
                // line.
                uint status = CngNative.DeriveKey(agreedSecret, kdf, ref desc, null, 0U, out size, 0U);
                CngKeyMaterialDeriver.CheckStatus(status);
                byte[] array = new byte[size];
                // The second call fills the array, and size is overwritten with the byte count
                // actually written; the array is returned at its allocated length.
                status = CngNative.DeriveKey(agreedSecret, kdf, ref desc, array, size, out size, 0U);
                CngKeyMaterialDeriver.CheckStatus(status);
                result = array;
            }
            finally
            {
                if (bufferList != null)
                {
                    bufferList.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the HMAC path minus the key buffer; the try/finally disposes the agreed secret
        /// on every path.
        /// </summary>
        private byte[] DeriveHash(KeyDerivationOptions options)
        {
            CngNative.SecretHandle agreedSecret = this.GetSecret();
            byte[] result;
            try
            {
                List<CngKdfParameter> list = new List<CngKdfParameter>();
                AddHashAlgorithm(options, list);
                AddSecretPrepend(options, list);
                AddSecretAppend(options, list);
                result = CngKeyMaterialDeriver.DeriveFromSecret(list, agreedSecret, "HASH");
            }
            finally
            {
                if (agreedSecret != null)
                {
                    agreedSecret.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the buffer only for a non-empty array, so null and zero-length SecretAppend both
        /// leave it out.
        /// </summary>
        private static void AddSecretAppend(KeyDerivationOptions options, List<CngKdfParameter> list)
        {
            if (options.SecretAppend != null)
            {
                if (options.SecretAppend.Length != 0)
                {
                    CngKdfParameter item = new CngKdfParameter(CngNative.KdfBufferType.SecretAppend, options.SecretAppend);
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Same rule as AddSecretAppend: only a non-empty SecretPrepend becomes a buffer.
        /// </summary>
        private static void AddSecretPrepend(KeyDerivationOptions options, List<CngKdfParameter> list)
        {
            if (options.SecretPrepend != null)
            {
                if (options.SecretPrepend.Length != 0)
                {
                    CngKdfParameter item = new CngKdfParameter(CngNative.KdfBufferType.SecretPrepend, options.SecretPrepend);
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Zero means no hash is chosen, and no buffer is added. Otherwise the value's ToString
        /// text becomes the buffer, so it must read as a CNG algorithm identifier such as "SHA256".
        /// </summary>
        private static void AddHashAlgorithm(KeyDerivationOptions options, List<CngKdfParameter> list)
        {
            if (options.HashAlgorithm != 0)
            {
                CngKdfParameter item = new CngKdfParameter(CngNative.KdfBufferType.HashAlgorithm, options.HashAlgorithm.ToString());
                list.Add(item);
            }
        }

        /// <summary>
        /// Forwards to CngNative.CheckStatus, so nonzero statuses throw CryptographicException.
        /// </summary>
        private static void CheckStatus(uint status)
        {
            CngNative.CheckStatus(status);
        }

        // Get agreement secret from the key pair.
        private CngNative.SecretHandle GetSecret()
        {
            // Every call runs a new agreement and stores the new handle in the secret field.
            // Callers dispose the returned handle when they finish with it.
            uint status = CngNative.SecretAgreement(this.privateKey, this.publicKey, out this.secret, 0U);
            CngKeyMaterialDeriver.CheckStatus(status);
            return this.secret;
        }
        /// <summary>
        /// Dispatches on an exact, case-sensitive KDF name; any other name, including null, returns
        /// null instead of throwing.
        /// </summary>
        public override byte[] DeriveKeyMaterial(KeyDerivationOptions options)
        {
            string keyDerivationFunction = options.KeyDerivationFunction;
            if (keyDerivationFunction == "HASH")
            {
                return this.DeriveHash(options);
            }
            if (keyDerivationFunction == "HMAC")
            {
                return this.DeriveHmac(options);
            }
            if (keyDerivationFunction == "TLS_PRF")
            {
                return this.DeriveTlsPrf(options);
            }
            return null;
        }
    }
}

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Subclasses supply the native import, export and key generation steps. This base enforces a
    /// single key load, keeps the public/private flags, and converts keys to and from CNG ECC
    /// blobs.
    /// </summary>
    internal abstract class EcCngAlgorithm : ByteArrayKeyAlgorithm
    {
        /// <summary>
        /// Set only together with hasPublicKey, through MarkPrivateKeyPresent, so a private key
        /// always implies a public one.
        /// </summary>
        private bool hasPrivateKey;

        private bool hasPublicKey;

        /// <summary>
        /// Copy of the last imported private key data; a public key import resets it to null.
        /// </summary>
        private byte[] privateKeyData;

        /// <summary>
        /// Tag whose low byte is zero; the encoders OR the size digit into that byte, and the
        /// decoders mask it off again.
        /// </summary>
        private readonly CngEccBlobMagic blobTag;

        /// <summary>
        /// Coordinate length in bytes that incoming keys must match, such as 32, 48 or 66.
        /// </summary>
        private readonly int keyLength;

        private string algorithmName = null;

        protected abstract void ImportPrivateKeyCore(byte[] data, CngEccBlobMagic tag);

        protected abstract void ImportPublicKeyCore(byte[] data, CngEccBlobMagic tag);

        protected abstract byte[] ExportKeyCore();

        protected abstract byte[] ExportKeyBlobCore();

        protected abstract void GenerateKeyCore();

        /// <summary>
        /// A zero tag is rejected. keySize goes to the base KeySizeValue, while length is kept as
        /// the byte length checked against imported keys.
        /// </summary>
        protected EcCngAlgorithm(string name, CngEccBlobMagic tag, int keySize, int length)
        {
            if (tag == 0)
            {
                throw new ArgumentException("tag");
            }
            this.algorithmName = name;
            this.blobTag = tag;
            base.KeySizeValue = keySize;
            this.keyLength = length;
        }

        public override string AlgorithmName
        {
            get
            {
                // Throws once the instance is disposed, like every public accessor here.
                this.ThrowIfDisposed();
                return this.algorithmName;
            }
        }

        protected bool HasPrivateKey
        {
            get
            {
                return this.hasPrivateKey;
            }
            set
            {
                this.hasPrivateKey = value;
            }
        }

        protected bool HasPublicKey
        {
            get
            {
                return this.hasPublicKey;
            }
            set
            {
                this.hasPublicKey = value;
            }
        }

        protected int KeyLength
        {
            get
            {
                return this.keyLength;
            }
        }

        protected byte[] PrivateKeyData
        {
            get
            {
                return this.privateKeyData;
            }
            set
            {
                this.privateKeyData = value;
            }
        }

        internal CngEccBlobMagic BlobTag
        {
            get
            {
                this.ThrowIfDisposed();
                return this.blobTag;
            }
        }

        /// <summary>
        /// A private key carries its public point, so both flags are set.
        /// </summary>
        private void MarkPrivateKeyPresent()
        {
            this.HasPublicKey = true;
            this.HasPrivateKey = true;
        }

        private static void ThrowKeyPresent()
        {
            throw new InvalidOperationException("Key already present!");
        }

        /// <summary>
        /// Imports using this instance's own BlobTag.
        /// </summary>
        public override void FromPublicKey(byte[] data)
        {
            this.ThrowIfDisposed();
            this.ImportPublicKeyBlob(data, this.BlobTag);
        }

        /// <summary>
        /// Import is allowed only into an empty instance. The core import runs before the flags
        /// change, so if it throws, the state is left as it was.
        /// </summary>
        public void ImportPublicKeyBlob(byte[] data, CngEccBlobMagic tag)
        {
            this.ThrowIfDisposed();
            if (this.HasKey())
            {
                EcCngAlgorithm.ThrowKeyPresent();
            }
            this.ImportPublicKeyCore(data, tag);
            this.PrivateKeyData = null;
            this.HasPublicKey = true;
            this.HasPrivateKey = false;
        }

        public override void FromPrivateKey(byte[] data)
        {
            this.ThrowIfDisposed();
            this.ImportPrivateKeyBlob(data, this.BlobTag);
        }

        public void ImportPrivateKeyBlob(byte[] data, CngEccBlobMagic tag)
        {
            this.ThrowIfDisposed();
            if (this.HasKey())
            {
                EcCngAlgorithm.ThrowKeyPresent();
            }
            this.ImportPrivateKeyCore(data, tag);
            // Cloning keeps later changes to the caller's array from reaching the stored copy.
            this.PrivateKeyData = (byte[])data.Clone();
            this.MarkPrivateKeyPresent();
        }

        /// <summary>
        /// Delegates straight to the subclass, with no check here that a key is loaded.
        /// </summary>
        public override byte[] GetPublicKey()
        {
            this.ThrowIfDisposed();
            return this.ExportKeyCore();
        }

        public override byte[] GetPrivateKey()
        {
            this.ThrowIfDisposed();
            return this.ExportKeyBlobCore();
        }

        /// <summary>
        /// An existing key of either kind is kept as is; only an empty instance gets a newly
        /// generated pair.
        /// </summary>
        public void EnsureKey()
        {
            this.ThrowIfDisposed();
            if (this.HasKey())
            {
                return;
            }
            this.GenerateKeyCore();
            this.MarkPrivateKeyPresent();
        }

        public bool HasKey()
        {
            this.ThrowIfDisposed();
            return this.HasPublicKey || this.HasPrivateKey;
        }

        /// <summary>
        /// Expects an uncompressed point 0x04||X||Y. Integer halving drops the prefix byte, so 65
        /// bytes give 32, 97 give 48 and 133 give 66, and the result must equal KeyLength.
        /// </summary>
        private int GetPublicKeyCoordinateLength(byte[] publicKey)
        {
            if (publicKey.Length == 0)
            {
                throw new CryptographicException("Invalid EC public key.");
            }
            if (publicKey[0] != 4)
            {
                throw new CryptographicException("Unsupported EC key.");
            }
            int num = publicKey.Length / 2;
            if (num != this.KeyLength)
            {
                throw new CryptographicException("Unsupported EC key size.");
            }
            return num;
        }

        /// <summary>
        /// Maps a coordinate length to a digit (32 to 1, 48 to 3, 66 to 5), adds one for private
        /// blobs, then adds 48. For example, a 48-byte private key gives 4 + 48 = 52. Any other
        /// length throws.
        /// </summary>
        private static byte GetBlobMagicSuffix(int length, bool isPrivate)
        {
            int num = length;
            int num2;
            if (num != 32)
            {
                if (num != 48)
                {
                    if (num != 66)
                    {
                        throw new CryptographicException("Invalid EC key size.");
                    }
                    num2 = 5;
                }
                else
                {
                    num2 = 3;
                }
            }
            else
            {
                num2 = 1;
            }
            if (isPrivate)
            {
                num2++;
            }
            return (byte)(num2 + 48);
        }

        /// <summary>
        /// Decodes a DER EcPrivateKey and validates it. It then writes the CNG layout: header,
        /// length byte plus three zero bytes, X||Y without the 0x04 prefix, and the private scalar.
        /// </summary>
        protected byte[] EncodePrivateKeyBlob(byte[] data, CngEccBlobMagic tag)
        {
            EcPrivateKey keyInfo = new EcPrivateKey();
            BerDecoder.Decode(keyInfo, data);
            byte[] privateValue = keyInfo.PrivateKey.Contents;
            int num = privateValue.Length;
            // The suffix is computed before the KeyLength check, so lengths other than 32, 48 or
            // 66 throw "Invalid EC key size." first.
            byte suffix = EcCngAlgorithm.GetBlobMagicSuffix(num, true);
            if (num != this.KeyLength)
            {
                throw new CryptographicException("Unsupported EC key size.");
            }
            byte[] publicPoint = keyInfo.PublicKey.Contents;
            if (publicPoint.Length == 0)
            {
                throw new CryptographicException("Invalid EC public key.");
            }
            if (publicPoint[0] != 4)
            {
                throw new CryptographicException("Unsupported EC key.");
            }
            // The point must be exactly one prefix byte plus two coordinates; for example, a
            // 32-byte scalar needs a 65-byte point.
            if (publicPoint.Length != privateValue.Length * 2 + 1)
            {
                throw new CryptographicException("Unexpected EC public key size.");
            }
            SshDataBuffer writer = new SshDataBuffer();
            // Works because the tag's low byte is zero; for example, a 32-byte private key writes
            // tag | 50.
            writer.WriteInt32((int)tag | suffix);
            // The length byte followed by three zero bytes forms a 32-bit little-endian length
            // field, which holds because every accepted length is below 256.
            writer.WriteByte((byte)privateValue.Length);
            writer.WriteByte(0);
            writer.WriteByte(0);
            writer.WriteByte(0);
            writer.WriteBytes(publicPoint, 1, publicPoint.Length - 1);
            writer.WriteBytes(privateValue, 0, privateValue.Length);
            // The blob is 8 + 3 × length bytes, for example 104 for a 32-byte key.
            return writer.ToArray();
        }

        /// <summary>
        /// Reverses EncodePrivateKeyBlob. It checks the header tag and digit, rebuilds the
        /// uncompressed point, and DER-encodes the key with the curve OID chosen from the
        /// coordinate length.
        /// </summary>
        protected byte[] DecodePrivateKeyBlob(byte[] blob)
        {
            SshDataBuffer reader = new SshDataBuffer(blob);
            int header = reader.ReadInt32();
            // The low byte of the magic holds the size digit and the rest is the tag. Only the
            // CngEccBlobMagic.Ecdsa and CngEccBlobMagic.Ecdh tags are accepted.
            CngEccBlobMagic tag = (CngEccBlobMagic)(header & ~0xFF);
            if (tag != CngEccBlobMagic.Ecdsa && tag != CngEccBlobMagic.Ecdh)
            {
                throw new CryptographicException("Unsupported EC private key blob.");
            }
            int length = reader.ReadByte();
            byte suffix = EcCngAlgorithm.GetBlobMagicSuffix(length, true);
            // Ties the header digit to the length byte, so a public-key digit or a digit for
            // another size is rejected.
            if ((header & 0xFF) != suffix)
            {
                throw new CryptographicException("Unsupported EC private key blob.");
            }
            // Skips the three upper bytes of the length field without checking them.
            reader.Skip(3);
            string curveOid;
            // The three OIDs are the standard identifiers of the P-256, P-384 and P-521 named
            // curves, matching coordinate lengths 32, 48 and 66.
            switch (length)
            {
            case 32:
                curveOid = "1.2.840.10045.3.1.7";
                break;
            case 48:
                curveOid = "1.3.132.0.34";
                break;
            case 66:
                curveOid = "1.3.132.0.35";
                break;
            default:
                throw new CryptographicException("Invalid EC key size.");
            }
            // CNG blobs store X||Y without a prefix, so the 0x04 uncompressed marker is restored
            // here.
            byte[] publicPoint = new byte[1 + length * 2];
            publicPoint[0] = 4;
            reader.ReadBytes(publicPoint, 1, length * 2);
            byte[] privateValue = new byte[length];
            reader.ReadBytes(privateValue, 0, length);
            // Trailing bytes after the private scalar make the blob invalid.
            if (reader.Position != reader.Length)
            {
                throw new CryptographicException("Unexpected EC private key blob data.");
            }
            EcPrivateKey keyInfo = new EcPrivateKey(privateValue, publicPoint, (ObjectIdentifier)curveOid);
            return DerEncoder.Encode(keyInfo);
        }

        /// <summary>
        /// For example, a 65-byte point yields header tag | 49, length bytes 32, 0, 0, 0, then 64
        /// coordinate bytes: 72 bytes in all.
        /// </summary>
        protected byte[] EncodePublicKeyBlob(byte[] publicKey, CngEccBlobMagic tag)
        {
            int num = this.GetPublicKeyCoordinateLength(publicKey);
            byte suffix = EcCngAlgorithm.GetBlobMagicSuffix(num, false);
            SshDataBuffer writer = new SshDataBuffer();
            writer.WriteInt32((int)tag | suffix);
            writer.WriteByte((byte)num);
            writer.WriteByte(0);
            writer.WriteByte(0);
            writer.WriteByte(0);
            writer.WriteBytes(publicKey, 1, publicKey.Length - 1);
            return writer.ToArray();
        }

        /// <summary>
        /// Returns the point as 0x04||X||Y. The coordinate length comes from the blob and is not
        /// compared with KeyLength here.
        /// </summary>
        protected byte[] DecodePublicKeyBlob(byte[] blob)
        {
            SshDataBuffer reader = new SshDataBuffer(blob);
            int header = reader.ReadInt32();
            // Masking the low byte separates the tag from the size digit, as in
            // DecodePrivateKeyBlob.
            CngEccBlobMagic tag = (CngEccBlobMagic)(header & ~0xFF);
            if (tag != CngEccBlobMagic.Ecdsa && tag != CngEccBlobMagic.Ecdh)
            {
                throw new CryptographicException("Unsupported EC public key blob.");
            }
            int length = reader.ReadByte();
            byte suffix = EcCngAlgorithm.GetBlobMagicSuffix(length, false);
            if ((header & 0xFF) != suffix)
            {
                throw new CryptographicException("Unsupported EC public key blob.");
            }
            reader.Skip(3);
            // The length byte sets the array size, e.g. 32 yields a 65-byte point.
            byte[] publicPoint = new byte[1 + length * 2];
            publicPoint[0] = 4;
            reader.ReadBytes(publicPoint, 1, length * 2);
            if (reader.Position != reader.Length)
            {
                throw new CryptographicException("Unexpected EC public key blob data.");
            }
            return publicPoint;
        }

        /// <summary>
        /// With no key loaded, a new pair is generated. If only a public key is loaded, EnsureKey
        /// leaves it in place and this method throws.
        /// </summary>
        protected void EnsurePrivateKey()
        {
            if (this.HasKey() && this.HasPrivateKey)
            {
                return;
            }
            this.EnsureKey();
            if (!this.HasPrivateKey)
            {
                throw new InvalidOperationException("Private key not available.");
            }
        }
    }
}
