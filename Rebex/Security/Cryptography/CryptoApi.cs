/*
 * Declares the Windows CryptoAPI surface the library calls: native struct layouts, flag,
 * identifier and error constants, and P/Invoke entry points in crypt32, advapi32 and Kernel32.
 * IsAvailable runs a probe once, under a lock, to learn whether the advapi32 context call can be
 * made on a Windows platform, and caches the answer for later callers. MapChainStatus rewrites a
 * native chain trust status so that three error bits move to positions above 32 bits while every
 * other bit stays put. The only shared state is the cached availability value guarded by syncRoot.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Sealed holder of static interop members; nothing here depends on an instance.
	/// </summary>
	internal sealed class CryptoApi
	{
		/// <summary>
		/// Field order must match the native layout, because C# structs marshal sequentially by
		/// default. pszObjId is marshaled as an ANSI string, and Parameters is an inline blob, not
		/// a pointer.
		/// </summary>
		public struct CRYPT_ALGORITHM_IDENTIFIER
		{
			[MarshalAs(UnmanagedType.LPStr)]
			public string pszObjId;
			public CRYPTOAPI_BLOB Parameters;
		}

		/// <summary>
		/// Holds a count and a pointer to an unmanaged array of that many string pointers. Reading
		/// the identifiers means walking cUsageIdentifier entries from rgpszUsageIdentifier.
		/// </summary>
		public struct CERT_ENHKEY_USAGE
		{
			public int cUsageIdentifier;
			public IntPtr rgpszUsageIdentifier;
		}

		/// <summary>
		/// Parameter block passed by ref to CryptEncryptMessage. cbSize is the structure's own
		/// size, and the algorithm identifier is embedded by value, so its ANSI string and blob
		/// marshal as part of this struct.
		/// </summary>
		public struct CRYPT_ENCRYPT_MESSAGE_PARA
		{
			public int cbSize;
			public int dwMsgEncodingType;
			public IntPtr hCryptProv;
			public CRYPT_ALGORITHM_IDENTIFIER ContentEncryptionAlgorithm;
			public IntPtr pvEncryptionAuxInfo;
			public int dwFlags;
			public int dwInnerContentType;
		}

		/// <summary>
		/// Base input for CertVerifyCertificateChainPolicy. pvExtraPolicyPara can point to a
		/// policy-specific block such as SSL_EXTRA_CERT_CHAIN_POLICY_PARA.
		/// </summary>
		public struct CERT_CHAIN_POLICY_PARA
		{
			public int cbSize;
			public int dwFlags;
			public IntPtr pvExtraPolicyPara;
		}

		/// <summary>
		/// Length-plus-pointer pair: cbData is the byte count at pbData, and the memory behind
		/// pbData belongs to whoever fills the struct.
		/// </summary>
		public struct CRYPTOAPI_BLOB
		{
			public int cbData;
			public IntPtr pbData;
		}

		/// <summary>
		/// Key container location attached to a certificate through
		/// CertSetCertificateContextProperty. Both names marshal as UTF-16, and dwFlags is uint so
		/// the uint keyset flags below fit without casts.
		/// </summary>
		public struct CRYPT_KEY_PROV_INFO
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pwszContainerName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pwszProvName;
			public int dwProvType;
			public uint dwFlags;
			public int cProvParam;
			public IntPtr rgProvParam;
			public int dwKeySpec;
		}

		/// <summary>
		/// Output of policy verification. dwError is zero when the policy passes and otherwise an
		/// HRESULT such as CERT_E_UNTRUSTEDROOT; the two indexes locate the offending chain and
		/// element.
		/// </summary>
		public struct CERT_CHAIN_POLICY_STATUS
		{
			public int cbSize;
			public int dwError;
			public int lChainIndex;
			public int lElementIndex;
			public IntPtr pvExtraPolicyStatus;
		}

		/// <summary>
		/// Selects how the embedded usage list is matched inside CERT_CHAIN_PARA; the list is held
		/// by value, not by pointer.
		/// </summary>
		public struct CERT_USAGE_MATCH
		{
			public ushort dwType;
			public CERT_ENHKEY_USAGE Usage;
		}

		/// <summary>
		/// Passed by ref to CertGetCertificateChain. cbSize is declared pointer-sized, so its width
		/// follows the process bitness.
		/// </summary>
		public struct CERT_CHAIN_PARA
		{
			public IntPtr cbSize;
			public CERT_USAGE_MATCH RequestedUsage;
		}

		/// <summary>
		/// Parameter block for CryptDecryptMessage. rghCertStore points to cCertStore store handles
		/// that are searched for the recipient's certificate and key.
		/// </summary>
		public struct CRYPT_DECRYPT_MESSAGE_PARA
		{
			public int cbSize;
			public int dwMsgAndCertEncodingType;
			public int cCertStore;
			public IntPtr rghCertStore;
			public int dwFlags;
		}

		/// <summary>
		/// Extra SSL policy input reached through CERT_CHAIN_POLICY_PARA.pvExtraPolicyPara.
		/// dwAuthType takes AUTHTYPE_CLIENT or AUTHTYPE_SERVER, and pwszServerName marshals as
		/// UTF-16.
		/// </summary>
		public struct SSL_EXTRA_CERT_CHAIN_POLICY_PARA
		{
			public int cbSize;
			public int dwAuthType;
			public int fdwChecks;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pwszServerName;
		}

		/// <summary>
		/// Algorithm identifiers are composed as class plus type plus sub-id, and the CALG_ values
		/// below are those sums.
		/// </summary>
		public const int ALG_CLASS_DATA_ENCRYPT = 24576;

		public const int ALG_CLASS_HASH = 32768;

		public const int ALG_TYPE_ANY = 0;

		public const int ALG_TYPE_BLOCK = 1536;

		public const int ALG_SID_DES = 1;

		public const int ALG_SID_RC2 = 2;

		public const int ALG_SID_3DES = 3;

		/// <summary>
		/// Sub-ids are scoped to their class, which is why MD5 and 3DES can both be 3 yet give the
		/// distinct CALG values 32771 and 26115.
		/// </summary>
		public const int ALG_SID_MD5 = 3;

		public const int ALG_SID_SHA1 = 4;

		public const int ALG_SID_SSL3SHAMD5 = 8;

		public const int ALG_SID_SHA_256 = 12;

		public const int ALG_SID_SHA_384 = 13;

		public const int ALG_SID_SHA_512 = 14;

		public const int ALG_SID_EXTENDED_HASH = 30;

		/// <summary>
		/// CALG_MD5 = ALG_CLASS_HASH 32768 + ALG_TYPE_ANY 0 + ALG_SID_MD5 3 = 32771. The SHA and
		/// SSL3 hash ids follow the same rule, e.g. 32768 + 12 = 32780 for SHA-256.
		/// </summary>
		public const int CALG_MD5 = 32771;

		public const int CALG_SHA1 = 32772;

		public const int CALG_SSL3_SHAMD5 = 32776;

		/// <summary>
		/// Block ciphers use ALG_CLASS_DATA_ENCRYPT 24576 + ALG_TYPE_BLOCK 1536 + sub-id, so RC2 is
		/// 24576 + 1536 + 2 = 26114, DES 26113 and 3DES 26115.
		/// </summary>
		public const int CALG_RC2 = 26114;

		public const int CALG_DES = 26113;

		public const int CALG_3DES = 26115;

		public const int CALG_SHA_256 = 32780;

		public const int CALG_SHA_384 = 32781;

		public const int CALG_SHA_512 = 32782;

		/// <summary>
		/// 32768 + ALG_SID_EXTENDED_HASH 30 = 32798.
		/// </summary>
		public const int CALG_EXTENDED_HASH = 32798;

		public const int CALG_DH_EPHEM = 43522;

		/// <summary>
		/// Acquire and keyset flags are uint because CRYPT_VERIFYCONTEXT, 4026531840, exceeds
		/// int.MaxValue.
		/// </summary>
		public const uint CRYPT_ACQUIRE_CACHE_FLAG = 1u;

		public const uint CRYPT_ACQUIRE_USE_PROV_INFO_FLAG = 2u;

		public const uint CRYPT_NEWKEYSET = 8u;

		public const uint CRYPT_DELETEKEYSET = 16u;

		public const uint CRYPT_MACHINE_KEYSET = 32u;

		public const uint CRYPT_SILENT = 64u;

		public const uint CRYPT_USER_KEYSET = 4096u;

		/// <summary>
		/// 458752 is the OR of the three NCRYPT preference flags below, 65536 | 131072 | 262144, so
		/// masking with it isolates which of them is set.
		/// </summary>
		public const uint CRYPT_ACQUIRE_NCRYPT_KEY_FLAGS_MASK = 458752u;

		public const uint CRYPT_ACQUIRE_ALLOW_NCRYPT_KEY_FLAG = 65536u;

		public const uint CRYPT_ACQUIRE_PREFER_NCRYPT_KEY_FLAG = 131072u;

		public const uint CRYPT_ACQUIRE_ONLY_NCRYPT_KEY_FLAG = 262144u;

		public const uint CRYPT_VERIFYCONTEXT = 4026531840u;

		public const uint PKCS12_NO_PERSIST_KEY = 32768u;

		/// <summary>
		/// Shares the value 64 with CRYPT_SILENT and CRYPT_MESSAGE_SILENT_KEYSET_FLAG; which
		/// meaning applies depends on the call receiving the flags.
		/// </summary>
		public const uint CRYPT_ACQUIRE_SILENT_FLAG = 64u;

		/// <summary>
		/// VALIDATION_ bits carry the same values as the CERT_CHAIN_POLICY_ flags of the same
		/// meaning. The exception is VALIDATION_IGNORE_INVALID_BASIC_CONSTRAINTS, value 8, which
		/// has no policy flag here.
		/// </summary>
		public const int VALIDATION_IGNORE_NOT_TIME_VALID = 1;

		public const int VALIDATION_IGNORE_CTL_NOT_TIME_VALID = 2;

		public const int VALIDATION_IGNORE_NOT_TIME_NESTED = 4;

		/// <summary>
		/// 1 | 2 | 4 = 7, covering the three time checks above.
		/// </summary>
		public const int VALIDATION_IGNORE_ALL_TIME_VALIDITY = 7;

		public const int VALIDATION_IGNORE_INVALID_BASIC_CONSTRAINTS = 8;

		public const int VALIDATION_ALLOW_UNKNOWN_CA = 16;

		public const int VALIDATION_IGNORE_WRONG_USAGE = 32;

		public const int VALIDATION_IGNORE_INVALID_NAME = 64;

		public const int VALIDATION_IGNORE_INVALID_POLICY = 128;

		public const int VALIDATION_IGNORE_END_REV_UNKNOWN = 256;

		public const int VALIDATION_IGNORE_CTL_SIGNER_REV_UNKNOWN = 512;

		public const int VALIDATION_IGNORE_CA_REV_UNKNOWN = 1024;

		public const int VALIDATION_IGNORE_ROOT_REV_UNKNOWN = 2048;

		/// <summary>
		/// 256 | 512 | 1024 | 2048 = 3840, the four revocation-unknown bits.
		/// </summary>
		public const int VALIDATION_IGNORE_ALL_REV_UNKNOWN = 3840;

		/// <summary>
		/// Every bit from 1 through 2048, which is 4095; the two test-root bits lie outside it.
		/// </summary>
		public const int VALIDATION_IGNORE_ALL = 4095;

		public const int VALIDATION_ALLOW_TEST_ROOT = 32768;

		public const int VALIDATION_TRUST_TEST_ROOT = 16384;

		/// <summary>
		/// 4095 | 16384 | 32768 = 53247. Bits 4096 and 8192 belong to no VALIDATION_ value, so
		/// masking with this clears the peer-trust and critical-extension policy flags.
		/// </summary>
		public const int VALIDATION_ALL_FLAGS = 53247;

		/// <summary>
		/// System store locations are small ids shifted left 16 bits, from 1 &lt;&lt; 16 = 65536
		/// for the current user up to 9 &lt;&lt; 16 = 589824. They sit in the high word of the
		/// CertOpenStore flags.
		/// </summary>
		public const int CERT_SYSTEM_STORE_CURRENT_USER = 65536;

		public const int CERT_SYSTEM_STORE_LOCAL_MACHINE = 131072;

		public const int CERT_SYSTEM_STORE_CURRENT_SERVICE = 262144;

		public const int CERT_SYSTEM_STORE_SERVICES = 327680;

		public const int CERT_SYSTEM_STORE_USERS = 393216;

		public const int CERT_SYSTEM_STORE_CURRENT_USER_GROUP_POLICY = 458752;

		public const int CERT_SYSTEM_STORE_LOCAL_MACHINE_GROUP_POLICY = 524288;

		public const int CERT_SYSTEM_STORE_LOCAL_MACHINE_ENTERPRISE = 589824;

		/// <summary>
		/// Chain error-status bits; each is a distinct power of two, so several can be set
		/// together.
		/// </summary>
		public const int CERT_TRUST_NO_ERROR = 0;

		public const int CERT_TRUST_IS_NOT_TIME_VALID = 1;

		public const int CERT_TRUST_IS_NOT_TIME_NESTED = 2;

		public const int CERT_TRUST_IS_REVOKED = 4;

		public const int CERT_TRUST_IS_NOT_SIGNATURE_VALID = 8;

		public const int CERT_TRUST_IS_NOT_VALID_FOR_USAGE = 16;

		public const int CERT_TRUST_IS_UNTRUSTED_ROOT = 32;

		public const int CERT_TRUST_REVOCATION_STATUS_UNKNOWN = 64;

		public const int CERT_TRUST_IS_CYCLIC = 128;

		public const int CERT_TRUST_INVALID_EXTENSION = 256;

		public const int CERT_TRUST_INVALID_POLICY_CONSTRAINTS = 512;

		public const int CERT_TRUST_INVALID_BASIC_CONSTRAINTS = 1024;

		public const int CERT_TRUST_INVALID_NAME_CONSTRAINTS = 2048;

		public const int CERT_TRUST_HAS_NOT_SUPPORTED_NAME_CONSTRAINT = 4096;

		public const int CERT_TRUST_HAS_NOT_DEFINED_NAME_CONSTRAINT = 8192;

		public const int CERT_TRUST_HAS_NOT_PERMITTED_NAME_CONSTRAINT = 16384;

		public const int CERT_TRUST_HAS_EXCLUDED_NAME_CONSTRAINT = 32768;

		public const int CERT_TRUST_IS_PARTIAL_CHAIN = 65536;

		public const int CERT_TRUST_CTL_IS_NOT_TIME_VALID = 131072;

		public const int CERT_TRUST_CTL_IS_NOT_SIGNATURE_VALID = 262144;

		public const int CERT_TRUST_CTL_IS_NOT_VALID_FOR_USAGE = 524288;

		/// <summary>
		/// One of the three bits MapChainStatus relocates above 32 bits.
		/// </summary>
		public const int CERT_TRUST_HAS_WEAK_SIGNATURE = 1048576;

		public const int CERT_TRUST_IS_OFFLINE_REVOCATION = 16777216;

		public const int CERT_TRUST_NO_ISSUANCE_CHAIN_POLICY = 33554432;

		/// <summary>
		/// Also relocated by MapChainStatus.
		/// </summary>
		public const int CERT_TRUST_IS_EXPLICIT_DISTRUST = 67108864;

		/// <summary>
		/// The third bit relocated by MapChainStatus.
		/// </summary>
		public const int CERT_TRUST_HAS_NOT_SUPPORTED_CRITICAL_EXT = 134217728;

		/// <summary>
		/// OR of every error bit listed above: 1 through 524288 gives 1048575; adding 1048576 gives
		/// 2097151; adding 16777216, 33554432, 67108864 and 134217728 gives 253755391.
		/// </summary>
		public const int CERT_TRUST_ERROR_MASK = 253755391;

		/// <summary>
		/// Info-status bits reuse the values 1, 2, 4 and 8 of the error bits. They only make sense
		/// against a separate info status word and must not be ORed into an error status.
		/// </summary>
		public const int CERT_TRUST_HAS_EXACT_MATCH_ISSUER = 1;

		public const int CERT_TRUST_HAS_KEY_MATCH_ISSUER = 2;

		public const int CERT_TRUST_HAS_NAME_MATCH_ISSUER = 4;

		public const int CERT_TRUST_IS_SELF_SIGNED = 8;

		public const int CERT_TRUST_HAS_PREFERRED_ISSUER = 256;

		public const int CERT_TRUST_HAS_ISSUANCE_CHAIN_POLICY = 512;

		public const int CERT_TRUST_HAS_VALID_NAME_CONSTRAINTS = 1024;

		public const int CERT_TRUST_IS_COMPLEX_CHAIN = 65536;

		/// <summary>
		/// Declared int unlike the other CRYPT_ACQUIRE_ flags, so passing it to
		/// CryptAcquireCertificatePrivateKey's uint dwFlags needs a cast.
		/// </summary>
		public const int CRYPT_ACQUIRE_COMPARE_KEY_FLAG = 4;

		/// <summary>
		/// Add dispositions for CertAddCertificateContextToStore: 1 refuses a certificate that is
		/// already present, while 4 adds it regardless.
		/// </summary>
		public const int CERT_STORE_ADD_NEW = 1;

		public const int CERT_STORE_ADD_ALWAYS = 4;

		public const int CRYPT_MESSAGE_SILENT_KEYSET_FLAG = 64;

		public const uint PKCS12_INCLUDE_EXTENDED_PROPERTIES = 16u;

		/// <summary>
		/// Policy flags for CERT_CHAIN_POLICY_PARA.dwFlags. 4096 and 8192 have no VALIDATION_
		/// counterpart.
		/// </summary>
		public const int CERT_CHAIN_POLICY_IGNORE_NOT_TIME_VALID_FLAG = 1;

		public const int CERT_CHAIN_POLICY_IGNORE_CTL_NOT_TIME_VALID_FLAG = 2;

		public const int CERT_CHAIN_POLICY_IGNORE_NOT_TIME_NESTED_FLAG = 4;

		public const int CERT_CHAIN_POLICY_ALLOW_UNKNOWN_CA_FLAG = 16;

		public const int CERT_CHAIN_POLICY_IGNORE_WRONG_USAGE_FLAG = 32;

		public const int CERT_CHAIN_POLICY_IGNORE_INVALID_NAME_FLAG = 64;

		public const int CERT_CHAIN_POLICY_IGNORE_INVALID_POLICY_FLAG = 128;

		public const int CERT_CHAIN_POLICY_IGNORE_END_REV_UNKNOWN_FLAG = 256;

		public const int CERT_CHAIN_POLICY_IGNORE_CTL_SIGNER_REV_UNKNOWN_FLAG = 512;

		public const int CERT_CHAIN_POLICY_IGNORE_CA_REV_UNKNOWN_FLAG = 1024;

		public const int CERT_CHAIN_POLICY_IGNORE_ROOT_REV_UNKNOWN_FLAG = 2048;

		public const int CERT_CHAIN_POLICY_ALLOW_TESTROOT_FLAG = 32768;

		public const int CERT_CHAIN_POLICY_TRUST_TESTROOT_FLAG = 16384;

		public const int CERT_CHAIN_POLICY_IGNORE_NOT_SUPPORTED_CRITICAL_EXT_FLAG = 8192;

		public const int CERT_CHAIN_POLICY_IGNORE_PEER_TRUST_FLAG = 4096;

		/// <summary>
		/// HRESULTs stored as int, negative because their high bit is set. The CERT_E_ and TRUST_E_
		/// values from -2146762495 to -2146762476 are consecutive, in declaration order.
		/// </summary>
		public const int CERT_E_EXPIRED = -2146762495;

		public const int CERT_E_VALIDITYPERIODNESTING = -2146762494;

		public const int CERT_E_ROLE = -2146762493;

		public const int CERT_E_PATHLENCONST = -2146762492;

		public const int CERT_E_CRITICAL = -2146762491;

		public const int CERT_E_PURPOSE = -2146762490;

		public const int CERT_E_ISSUERCHAINING = -2146762489;

		public const int CERT_E_MALFORMED = -2146762488;

		public const int CERT_E_UNTRUSTEDROOT = -2146762487;

		public const int CERT_E_CHAINING = -2146762486;

		public const int TRUST_E_FAIL = -2146762485;

		public const int CERT_E_REVOKED = -2146762484;

		public const int CERT_E_UNTRUSTEDTESTROOT = -2146762483;

		public const int CERT_E_REVOCATION_FAILURE = -2146762482;

		public const int CERT_E_CN_NO_MATCH = -2146762481;

		public const int CERT_E_WRONG_USAGE = -2146762480;

		public const int TRUST_E_EXPLICIT_DISTRUST = -2146762479;

		public const int CERT_E_UNTRUSTEDCA = -2146762478;

		public const int CERT_E_INVALID_POLICY = -2146762477;

		public const int CERT_E_INVALID_NAME = -2146762476;

		/// <summary>
		/// The imports set SetLastError, so these codes are compared with Marshal.GetLastWin32Error
		/// after a failing call.
		/// </summary>
		public const int CRYPT_E_NOT_FOUND = -2146885628;

		public const int CRYPT_E_NO_KEY_PROPERTY = -2146885621;

		public const int CRYPT_E_REVOKED = -2146885616;

		public const int CRYPT_E_NO_REVOCATION_CHECK = -2146885614;

		public const int CRYPT_E_REVOCATION_OFFLINE = -2146885613;

		public const int CRYPT_E_EXISTS = -2146885627;

		public const int NTE_BAD_SIGNATURE = -2146893818;

		public const int NTE_BAD_KEYSET = -2146893802;

		public const int NTE_KEYSET_NOT_DEF = -2146893799;

		public const int NTE_PROVIDER_DLL_FAIL = -2146893795;

		public const int NTE_SILENT_CONTEXT = -2146893790;

		/// <summary>
		/// Generic access-denied HRESULT, not specific to CryptoAPI.
		/// </summary>
		public const int E_ACCESSDENIED = -2147024891;

		public const int TRUST_E_NO_SIGNER_CERT = -2146869246;

		public const int TRUST_E_CERT_SIGNATURE = -2146869244;

		public const int TRUST_E_BAD_DIGEST = -2146869232;

		public const int TRUST_E_BASIC_CONSTRAINTS = -2146869223;

		/// <summary>
		/// Key usage bits for the first byte of the key usage value. CRL_SIGN and OFFLINE_CRL_SIGN
		/// share the value 2.
		/// </summary>
		public const int CERT_DIGITAL_SIGNATURE_KEY_USAGE = 128;

		public const int CERT_NON_REPUDIATION_KEY_USAGE = 64;

		public const int CERT_KEY_ENCIPHERMENT_KEY_USAGE = 32;

		public const int CERT_DATA_ENCIPHERMENT_KEY_USAGE = 16;

		public const int CERT_KEY_AGREEMENT_KEY_USAGE = 8;

		public const int CERT_KEY_CERT_SIGN_KEY_USAGE = 4;

		public const int CERT_OFFLINE_CRL_SIGN_KEY_USAGE = 2;

		public const int CERT_CRL_SIGN_KEY_USAGE = 2;

		public const int CERT_ENCIPHER_ONLY_KEY_USAGE = 1;

		/// <summary>
		/// Shares 128 with CERT_DIGITAL_SIGNATURE_KEY_USAGE, so a test on a single byte cannot tell
		/// the two apart.
		/// </summary>
		public const int CERT_DECIPHER_ONLY_KEY_USAGE = 128;

		/// <summary>
		/// Key spec values, e.g. for CRYPT_KEY_PROV_INFO.dwKeySpec and the signing and private-key
		/// calls.
		/// </summary>
		public const int AT_KEYEXCHANGE = 1;

		public const int AT_SIGNATURE = 2;

		/// <summary>
		/// Property ids for the certificate context property calls. The value 8 has two names for
		/// the same property.
		/// </summary>
		public const int CERT_KEY_PROV_HANDLE_PROP_ID = 1;

		public const int CERT_KEY_PROV_INFO_PROP_ID = 2;

		public const int CERT_SHA1_HASH_PROP_ID = 3;

		public const int CERT_MD5_HASH_PROP_ID = 4;

		public const int CERT_KEY_CONTEXT_PROP_ID = 5;

		public const int CERT_KEY_SPEC_PROP_ID = 6;

		public const int CERT_IE30_RESERVED_PROP_ID = 7;

		public const int CERT_PUBKEY_HASH_RESERVED_PROP_ID = 8;

		public const int CERT_PUBKEY_HASH_PROP_ID = 8;

		public const int CERT_ENHKEY_USAGE_PROP_ID = 9;

		public const int CERT_NEXT_UPDATE_LOCATION_PROP_ID = 10;

		public const int CERT_DESCRIPTION_PROP_ID = 13;

		/// <summary>
		/// Name type selectors, consecutive from 1 to 7.
		/// </summary>
		public const int CERT_NAME_EMAIL_TYPE = 1;

		public const int CERT_NAME_RDN_TYPE = 2;

		public const int CERT_NAME_ATTR_TYPE = 3;

		public const int CERT_NAME_SIMPLE_DISPLAY_TYPE = 4;

		public const int CERT_NAME_FRIENDLY_DISPLAY_TYPE = 5;

		public const int CERT_NAME_DNS_TYPE = 6;

		public const int CERT_NAME_URL_TYPE = 7;

		/// <summary>
		/// Chain-building flags for CertGetCertificateChain's uint dwFlags. The revocation options
		/// occupy bits 28 to 31, and 2147483648 needs uint.
		/// </summary>
		public const uint CERT_CHAIN_CACHE_END_CERT = 1u;

		public const uint CERT_CHAIN_THREAD_STORE_SYNC = 2u;

		public const uint CERT_CHAIN_CACHE_ONLY_URL_RETRIEVAL = 4u;

		public const uint CERT_CHAIN_USE_LOCAL_MACHINE_STORE = 8u;

		public const uint CERT_CHAIN_ENABLE_CACHE_AUTO_UPDATE = 16u;

		public const uint CERT_CHAIN_ENABLE_SHARE_STORE = 32u;

		public const uint CERT_CHAIN_REVOCATION_CHECK_END_CERT = 268435456u;

		public const uint CERT_CHAIN_REVOCATION_CHECK_CHAIN = 536870912u;

		public const uint CERT_CHAIN_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = 1073741824u;

		public const uint CERT_CHAIN_REVOCATION_CHECK_CACHE_ONLY = 2147483648u;

		/// <summary>
		/// Small integer policy ids. CertVerifyCertificateChainPolicy takes pszPolicyOID as IntPtr,
		/// so one of these can be passed as a pointer-sized value in place of an OID string.
		/// </summary>
		public const int CERT_CHAIN_POLICY_BASE = 1;

		public const int CERT_CHAIN_POLICY_AUTHENTICODE = 2;

		public const int CERT_CHAIN_POLICY_AUTHENTICODE_TS = 3;

		public const int CERT_CHAIN_POLICY_SSL = 4;

		public const int CERT_CHAIN_POLICY_BASIC_CONSTRAINTS = 5;

		public const int CERT_CHAIN_POLICY_NT_AUTH = 6;

		public const int CERT_CHAIN_POLICY_MICROSOFT_ROOT = 7;

		public const int CERT_CHAIN_POLICY_EV = 8;

		/// <summary>
		/// Store provider ids, passed the same way through CertOpenStore's IntPtr
		/// lpszStoreProvider. _A and _W pairs differ in whether pvPara is ANSI or UTF-16, and the
		/// declaration below marshals pvPara as UTF-16.
		/// </summary>
		public const int CERT_STORE_PROV_MSG = 1;

		public const int CERT_STORE_PROV_MEMORY = 2;

		public const int CERT_STORE_PROV_FILE = 3;

		public const int CERT_STORE_PROV_REG = 4;

		public const int CERT_STORE_PROV_PKCS7 = 5;

		public const int CERT_STORE_PROV_SERIALIZED = 6;

		public const int CERT_STORE_PROV_FILENAME_A = 7;

		public const int CERT_STORE_PROV_FILENAME_W = 8;

		public const int CERT_STORE_PROV_SYSTEM_A = 9;

		public const int CERT_STORE_PROV_SYSTEM_W = 10;

		public const int CERT_STORE_PROV_COLLECTION = 11;

		/// <summary>
		/// Pairs with CERT_COMPARE_SHIFT 16: a CERT_FIND_ value is the compare id shifted left 16,
		/// plus an info flag in the low word.
		/// </summary>
		public const int CERT_STORE_LOW_WORD_MASK = 65535;

		public const int CERT_COMPARE_SHIFT = 16;

		/// <summary>
		/// Compare ids. HASH aliases SHA1_HASH as 1, and CTL_USAGE aliases ENHKEY_USAGE as 10.
		/// </summary>
		public const int CERT_COMPARE_ANY = 0;

		public const int CERT_COMPARE_SHA1_HASH = 1;

		public const int CERT_COMPARE_NAME = 2;

		public const int CERT_COMPARE_ATTR = 3;

		public const int CERT_COMPARE_MD5_HASH = 4;

		public const int CERT_COMPARE_PROPERTY = 5;

		public const int CERT_COMPARE_PUBLIC_KEY = 6;

		public const int CERT_COMPARE_HASH = 1;

		public const int CERT_COMPARE_NAME_STR_A = 7;

		public const int CERT_COMPARE_NAME_STR_W = 8;

		public const int CERT_COMPARE_KEY_SPEC = 9;

		public const int CERT_COMPARE_ENHKEY_USAGE = 10;

		public const int CERT_COMPARE_CTL_USAGE = 10;

		public const int CERT_COMPARE_SUBJECT_CERT = 11;

		public const int CERT_COMPARE_ISSUER_OF = 12;

		public const int CERT_COMPARE_EXISTING = 13;

		public const int CERT_COMPARE_SIGNATURE_HASH = 14;

		public const int CERT_COMPARE_KEY_IDENTIFIER = 15;

		public const int CERT_COMPARE_CERT_ID = 16;

		public const int CERT_COMPARE_CROSS_CERT_DIST_POINTS = 17;

		public const int CERT_COMPARE_PUBKEY_MD5_HASH = 18;

		/// <summary>
		/// CERT_FIND_SHA1_HASH = 1 &lt;&lt; 16 = 65536, and CERT_FIND_HASH has the same value; MD5
		/// is 4 &lt;&lt; 16 = 262144.
		/// </summary>
		public const int CERT_FIND_ANY = 0;

		public const int CERT_FIND_SHA1_HASH = 65536;

		public const int CERT_FIND_MD5_HASH = 262144;

		public const int CERT_FIND_SIGNATURE_HASH = 917504;

		public const int CERT_FIND_KEY_IDENTIFIER = 983040;

		public const int CERT_FIND_HASH = 65536;

		public const int CERT_FIND_PROPERTY = 327680;

		public const int CERT_FIND_PUBLIC_KEY = 393216;

		/// <summary>
		/// Name finds add an info flag in the low word: subject name is (2 &lt;&lt; 16) + 7 =
		/// 131079 and issuer name is (2 &lt;&lt; 16) + 4 = 131076. Attribute finds use compare id
		/// 3, e.g. 196615.
		/// </summary>
		public const int CERT_FIND_SUBJECT_NAME = 131079;

		public const int CERT_FIND_SUBJECT_ATTR = 196615;

		public const int CERT_FIND_ISSUER_NAME = 131076;

		public const int CERT_FIND_ISSUER_ATTR = 196612;

		/// <summary>
		/// String finds use compare 7 for ANSI and 8 for UTF-16, e.g. (8 &lt;&lt; 16) + 7 = 524295.
		/// The unsuffixed SUBJECT_STR and ISSUER_STR alias the UTF-16 forms.
		/// </summary>
		public const int CERT_FIND_SUBJECT_STR_A = 458759;

		public const int CERT_FIND_SUBJECT_STR_W = 524295;

		public const int CERT_FIND_SUBJECT_STR = 524295;

		public const int CERT_FIND_ISSUER_STR_A = 458756;

		public const int CERT_FIND_ISSUER_STR_W = 524292;

		public const int CERT_FIND_ISSUER_STR = 524292;

		/// <summary>
		/// The remaining finds carry no info flag, e.g. KEY_SPEC 9 &lt;&lt; 16 = 589824 and
		/// ENHKEY_USAGE 10 &lt;&lt; 16 = 655360, which CTL_USAGE shares.
		/// </summary>
		public const int CERT_FIND_KEY_SPEC = 589824;

		public const int CERT_FIND_ENHKEY_USAGE = 655360;

		public const int CERT_FIND_CTL_USAGE = 655360;

		public const int CERT_FIND_SUBJECT_CERT = 720896;

		public const int CERT_FIND_ISSUER_OF = 786432;

		public const int CERT_FIND_EXISTING = 851968;

		public const int CERT_FIND_CERT_ID = 1048576;

		public const int CERT_FIND_CROSS_CERT_DIST_POINTS = 1114112;

		public const int CERT_FIND_PUBKEY_MD5_HASH = 1179648;

		/// <summary>
		/// The X500 and default formats are both 3; NAME_FORMAT_DEFAULT and NAME_FORMAT_SIMPLE
		/// repeat 3 and 1.
		/// </summary>
		public const int CERT_SIMPLE_NAME_STR = 1;

		public const int CERT_X500_NAME_STR = 3;

		public const int CERT_DEFAULT_NAME_STR = 3;

		public const int CERT_XML_NAME_STR = 4;

		public const int CERT_NAME_FORMAT_DEFAULT = 3;

		public const int CERT_NAME_FORMAT_SIMPLE = 1;

		/// <summary>
		/// Encoding types are ORed when a field takes both message and certificate encodings, such
		/// as dwMsgAndCertEncodingType: 65536 | 1 = 65537.
		/// </summary>
		public const int PKCS_7_ASN_ENCODING = 65536;

		public const int X509_ASN_ENCODING = 1;

		public const int X509_NDR_ENCODING = 2;

		public const int PUBLICKEYBLOBEX = 10;

		public const int PP_EXTENDED_INFO = 103;

		/// <summary>
		/// Key parameter ids for CryptSetKeyParam. KP_P through KP_Y run from 11 to 15.
		/// </summary>
		public const int KP_IV = 1;

		public const int KP_MODE = 4;

		public const int KP_MODE_BITS = 5;

		public const int KP_P = 11;

		public const int KP_G = 12;

		public const int KP_Q = 13;

		public const int KP_X = 14;

		public const int KP_Y = 15;

		public const int KP_ALGID = 7;

		/// <summary>
		/// Mode values written through KP_MODE.
		/// </summary>
		public const int CRYPT_MODE_CBC = 1;

		/// <summary>
		/// Provider types for CryptAcquireContext's dwProvType; the availability probe passes 0
		/// instead.
		/// </summary>
		public const int PROV_RSA_FULL = 1;

		public const int PROV_DSS_DH = 13;

		public const int PROV_RSA_AES = 24;

		/// <summary>
		/// Key blob types and versions for CryptImportKey and CryptExportKey.
		/// </summary>
		public const int PUBLICKEYBLOB = 6;

		public const int PRIVATEKEYBLOB = 7;

		public const int CUR_BLOB_VERSION = 2;

		public const int SIMPLEBLOB = 1;

		public const int DSS_BLOB_VERSION_3 = 3;

		public const int PLAINTEXTKEYBLOB = 8;

		public const int CRYPT_MODE_OFB = 3;

		/// <summary>
		/// Values for SSL_EXTRA_CERT_CHAIN_POLICY_PARA.dwAuthType.
		/// </summary>
		public const int AUTHTYPE_CLIENT = 1;

		public const int AUTHTYPE_SERVER = 2;

		/// <summary>
		/// Message content types, e.g. for CRYPT_ENCRYPT_MESSAGE_PARA.dwInnerContentType.
		/// </summary>
		public const int CMSG_DATA = 1;

		public const int CMSG_SIGNED = 2;

		public const int CMSG_ENVELOPED = 3;

		/// <summary>
		/// Name string flags occupy single bits from 1 &lt;&lt; 16 to 1 &lt;&lt; 30, so they can be
		/// ORed with a CERT_*_NAME_STR format such as 3 without overlap.
		/// </summary>
		public const int CERT_NAME_STR_SEMICOLON_FLAG = 1073741824;

		public const int CERT_NAME_STR_NO_PLUS_FLAG = 536870912;

		public const int CERT_NAME_STR_NO_QUOTING_FLAG = 268435456;

		public const int CERT_NAME_STR_CRLF_FLAG = 134217728;

		public const int CERT_NAME_STR_COMMA_FLAG = 67108864;

		public const int CERT_NAME_STR_REVERSE_FLAG = 33554432;

		public const int CERT_NAME_STR_DISABLE_IE4_UTF8_FLAG = 65536;

		public const int CERT_NAME_STR_ENABLE_T61_UNICODE_FLAG = 131072;

		public const int CERT_NAME_STR_ENABLE_UTF8_UNICODE_FLAG = 262144;

		/// <summary>
		/// Null until the first IsAvailable read completes; after that it holds the cached answer
		/// for the process.
		/// </summary>
		private static bool? available;

		/// <summary>
		/// Lock object that serialises the first probe.
		/// </summary>
		private static readonly object syncRoot = new object();

		/// <summary>
		/// Reports whether CryptoAPI can be reached. The probe runs at most once, and later reads
		/// return the cached value.
		/// </summary>
		public static bool IsAvailable
		{
			get
			{
				// Copying to a local reads the field once, so the check and the returned value
				// come from the same read.
				bool? cached = available;
				if (cached.HasValue)
				{
					return cached.Value;
				}
				// The field is tested again under the lock, so two threads arriving together run
				// the probe only once.
				lock (syncRoot)
				{
					if (!available.HasValue)
					{
						// Only NT and CE platforms try the native call. Every other platform is
						// marked unavailable without loading any DLL.
						switch (Environment.OSVersion.Platform)
						{
							case PlatformID.Win32NT:
							case PlatformID.WinCE:
								available = TryAcquireContext();
								break;
							default:
								available = false;
								break;
						}
					}
					return available.Value;
				}
			}
		}

		/// <summary>
		/// Any exception, such as the DLL or entry point failing to load, becomes false. A call
		/// that returns failure without throwing still counts as available.
		/// </summary>
		[SecuritySafeCritical]
		private static bool TryAcquireContext()
		{
			try
			{
				AcquireAndReleaseContext();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Requests a default context with no container, no provider name, provider type 0 and no
		/// flags. A nonzero result means a handle was obtained and is released at once; a zero
		/// result is ignored.
		/// </summary>
		[SecurityCritical]
		private static void AcquireAndReleaseContext()
		{
			IntPtr provider;
			if (CryptAcquireContext(out provider, null, null, 0, 0u) != 0)
			{
				CryptReleaseContext(provider, 0);
			}
		}

		/// <summary>
		/// Imports return the native BOOL as int, where nonzero means success, or a handle as
		/// IntPtr, where IntPtr.Zero means failure. SetLastError lets Marshal.GetLastWin32Error
		/// report the cause.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertOpenStore", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr CertOpenStore(IntPtr lpszStoreProvider, int dwMsgAndCertEncodingType, IntPtr hCryptProv, int dwFlags, string pvPara);

		[DllImport("crypt32.dll", EntryPoint = "CertCloseStore", SetLastError = true)]
		public static extern int CertCloseStore(IntPtr hCertStore, int dwFlags);

		[DllImport("crypt32.dll", EntryPoint = "CertAddCertificateContextToStore", SetLastError = true)]
		public static extern int CertAddCertificateContextToStore(IntPtr hCertStore, IntPtr pCertContext, int dwAddDisposition, IntPtr ppStoreContext);

		[DllImport("crypt32.dll", EntryPoint = "CertDeleteCertificateFromStore", SetLastError = true)]
		public static extern int CertDeleteCertificateFromStore(IntPtr pCertContext);

		/// <summary>
		/// Iteration passes the previous context back in. IntPtr.Zero starts from the first
		/// certificate, and a zero return ends the walk.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertEnumCertificatesInStore", SetLastError = true)]
		public static extern IntPtr CertEnumCertificatesInStore(IntPtr hCertStore, IntPtr pPrevCertContext);

		/// <summary>
		/// The out value pfCallerFreeProv reports whether the caller must release the acquired
		/// handle.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CryptAcquireCertificatePrivateKey", SetLastError = true)]
		public static extern int CryptAcquireCertificatePrivateKey(IntPtr pCert, uint dwFlags, IntPtr pvReserved, out IntPtr phCryptProv, out int pdwKeySpec, out int pfCallerFreeProv);

		[DllImport("crypt32.dll", EntryPoint = "CryptFindCertificateKeyProvInfo", SetLastError = true)]
		public static extern int CryptFindCertificateKeyProvInfo(IntPtr pCert, uint dwFlags, IntPtr pvReserved);

		[DllImport("crypt32.dll", EntryPoint = "CertFreeCertificateContext", SetLastError = true)]
		public static extern int CertFreeCertificateContext(IntPtr pCertContext);

		[DllImport("crypt32.dll", EntryPoint = "CertDuplicateCertificateContext", SetLastError = true)]
		public static extern IntPtr CertDuplicateCertificateContext(IntPtr pCertContext);

		[DllImport("crypt32.dll", EntryPoint = "CertGetCertificateContextProperty", SetLastError = true)]
		public static extern int CertGetCertificateContextProperty(IntPtr pCertContext, int dwPropId, IntPtr pvData, out int pcbData);

		/// <summary>
		/// pPrevCertContext continues a search after the previous match, and IntPtr.Zero starts at
		/// the beginning.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertFindCertificateInStore", SetLastError = true)]
		public static extern IntPtr CertFindCertificateInStore(IntPtr hCertStore, int dwCertEncodingType, int dwFindFlags, int dwFindType, IntPtr pvFindPara, IntPtr pPrevCertContext);

		/// <summary>
		/// Builds a context from encoded certificate bytes; cbCertEncoded must not exceed the array
		/// length.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertCreateCertificateContext", SetLastError = true)]
		public static extern IntPtr CertCreateCertificateContext(int dwCertEncodingType, byte[] pbCertEncoded, int cbCertEncoded);

		/// <summary>
		/// CERT_CHAIN_PARA goes by ref, and the chain comes back through ppChainContext for release
		/// with CertFreeCertificateChain.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertGetCertificateChain", SetLastError = true)]
		public static extern int CertGetCertificateChain(IntPtr hChainEngine, IntPtr pCertContext, IntPtr pTime, IntPtr hAdditionalStore, ref CERT_CHAIN_PARA pChainPara, uint dwFlags, IntPtr pvReserved, out IntPtr ppChainContext);

		[DllImport("crypt32.dll", EntryPoint = "CertFreeCertificateChain", SetLastError = true)]
		public static extern void CertFreeCertificateChain(IntPtr pChainContext);

		[DllImport("crypt32.dll", EntryPoint = "CertGetIntendedKeyUsage", SetLastError = true)]
		public static extern int CertGetIntendedKeyUsage(int dwCertEncodingType, IntPtr pCertInfo, out int pbKeyUsage, int cbKeyUsage);

		/// <summary>
		/// pcbUsage carries the buffer size in and the needed or written size out, so IntPtr.Zero
		/// for pUsage queries the size first.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertGetEnhancedKeyUsage", SetLastError = true)]
		public static extern int CertGetEnhancedKeyUsage(IntPtr pCertContext, uint dwFlags, IntPtr pUsage, ref int pcbUsage);

		/// <summary>
		/// pvData is typed as CRYPT_KEY_PROV_INFO, so this declaration fits only
		/// CERT_KEY_PROV_INFO_PROP_ID.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CertSetCertificateContextProperty", SetLastError = true)]
		public static extern int CertSetCertificateContextProperty(IntPtr pCertContext, int dwPropId, int dwFlags, ref CRYPT_KEY_PROV_INFO pvData);

		/// <summary>
		/// pdwDataLen carries the buffer capacity in and the bytes written out.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptGetProvParam", SetLastError = true)]
		public static extern int CryptGetProvParam(IntPtr hProv, int dwParam, byte[] pbData, ref int pdwDataLen, int dwFlags);

		[DllImport("Kernel32.dll", EntryPoint = "RtlZeroMemory")]
		public static extern bool RtlZeroMemory(IntPtr destination, int length);

		/// <summary>
		/// Bound explicitly to the UTF-16 entry point. Null container and provider select the
		/// defaults, as the availability probe does.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern int CryptAcquireContext(out IntPtr phProv, string szContainer, string szProvider, int dwProvType, uint dwFlags);

		[DllImport("advapi32.dll", EntryPoint = "CryptReleaseContext", SetLastError = true)]
		public static extern int CryptReleaseContext(IntPtr hProv, int dwFlags);

		[DllImport("advapi32.dll", EntryPoint = "CryptGetUserKey", SetLastError = true)]
		public static extern int CryptGetUserKey(IntPtr hProv, uint dwKeySpec, out IntPtr phUserKey);

		[DllImport("advapi32.dll", EntryPoint = "CryptDestroyKey", SetLastError = true)]
		public static extern int CryptDestroyKey(IntPtr hKey);

		/// <summary>
		/// Hash handles from CryptCreateHash are fed by CryptHashData, read through
		/// CryptGetHashParam or signed, and released with CryptDestroyHash.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptCreateHash", SetLastError = true)]
		public static extern int CryptCreateHash(IntPtr hProv, int algid, IntPtr hKey, int dwFlags, out IntPtr phHash);

		[DllImport("advapi32.dll", EntryPoint = "CryptDestroyHash", SetLastError = true)]
		public static extern int CryptDestroyHash(IntPtr hHash);

		[DllImport("advapi32.dll", EntryPoint = "CryptHashData", SetLastError = true)]
		public static extern int CryptHashData(IntPtr hHash, byte[] pbData, int dwDataLen, int dwFlags);

		[DllImport("advapi32.dll", EntryPoint = "CryptSetHashParam", SetLastError = true)]
		public static extern int CryptSetHashParam(IntPtr hHash, int dwParam, byte[] pbData, int dwFlags);

		[DllImport("advapi32.dll", EntryPoint = "CryptGetHashParam", SetLastError = true)]
		public static extern int CryptGetHashParam(IntPtr hHash, int dwParam, byte[] pbData, ref int pdwDataLen, int dwFlags);

		/// <summary>
		/// pdwSigLen is a size-in, size-out length. szDescription is IntPtr so it can be passed as
		/// IntPtr.Zero.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptSignHash", SetLastError = true)]
		public static extern int CryptSignHash(IntPtr hHash, int dwKeySpec, IntPtr szDescription, int dwFlags, byte[] pbSignature, ref int pdwSigLen);

		[DllImport("advapi32.dll", EntryPoint = "CryptVerifySignature", SetLastError = true)]
		public static extern int CryptVerifySignature(IntPtr hHash, byte[] pbSignature, int dwSigLen, IntPtr hPubKey, IntPtr szDescription, int dwFlags);

		[DllImport("advapi32.dll", EntryPoint = "CryptGenKey", SetLastError = true)]
		public static extern int CryptGenKey(IntPtr hProv, int algid, uint dwFlags, out IntPtr phKey);

		[DllImport("crypt32.dll", EntryPoint = "CryptImportPublicKeyInfo", SetLastError = true)]
		public static extern int CryptImportPublicKeyInfo(IntPtr hCryptProv, int dwCertEncodingType, IntPtr pInfo, out IntPtr phKey);

		/// <summary>
		/// pbEncryptedBlob is marked [In][Out] so native output is copied back into the managed
		/// array. rgpRecipientCert holds cRecipientCert certificate context pointers.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CryptEncryptMessage", SetLastError = true)]
		public static extern int CryptEncryptMessage(ref CRYPT_ENCRYPT_MESSAGE_PARA pEncryptPara, int cRecipientCert, IntPtr[] rgpRecipientCert, byte[] pbToBeEncrypted, int cbToBeEncrypted, [In][Out] byte[] pbEncryptedBlob, ref int pcbEncryptedBlob);

		/// <summary>
		/// pcbDecrypted carries the buffer size in and the plaintext size out. ppXchgCert as IntPtr
		/// allows IntPtr.Zero when the recipient certificate is not wanted.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "CryptDecryptMessage", SetLastError = true)]
		public static extern int CryptDecryptMessage(ref CRYPT_DECRYPT_MESSAGE_PARA pDecryptPara, byte[] pbEncryptedBlob, int cbEncryptedBlob, byte[] pbDecrypted, [In][Out] ref int pcbDecrypted, IntPtr ppXchgCert);

		/// <summary>
		/// Works in place on pbData. pdwDataLen is the input length in and the output length out,
		/// and dwBufLen is the buffer capacity, which padding can require to exceed the input.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptEncrypt", SetLastError = true)]
		public static extern int CryptEncrypt(IntPtr hKey, IntPtr hHash, int final, int dwFlags, IntPtr pbData, ref int pdwDataLen, int dwBufLen);

		[DllImport("advapi32.dll", EntryPoint = "CryptDecrypt", SetLastError = true)]
		public static extern int CryptDecrypt(IntPtr hKey, IntPtr hHash, int final, int dwFlags, IntPtr pbData, ref int pdwDataLen);

		[DllImport("advapi32.dll", EntryPoint = "CryptImportKey", SetLastError = true)]
		public static extern int CryptImportKey(IntPtr hProv, IntPtr pbData, int dwDataLen, IntPtr hPubKey, int dwFlags, out IntPtr phKey);

		[DllImport("advapi32.dll", EntryPoint = "CryptExportKey", SetLastError = true)]
		public static extern int CryptExportKey(IntPtr hKey, IntPtr hExpKey, int dwBlobType, int dwFlags, IntPtr pbData, ref int pdwDataLen);

		/// <summary>
		/// Two overloads bind the same entry point, one for an unmanaged pointer and one for a
		/// managed byte array.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptSetKeyParam", SetLastError = true)]
		public static extern int CryptSetKeyParam(IntPtr hKey, int dwParam, IntPtr pbData, int dwFlags);

		[DllImport("advapi32.dll", EntryPoint = "CryptSetKeyParam", SetLastError = true)]
		public static extern int CryptSetKeyParam(IntPtr hKey, int dwParam, byte[] pbData, int dwFlags);

		/// <summary>
		/// Fills dwLen bytes of pbBuffer from the provider.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "CryptGenRandom", SetLastError = true)]
		public static extern int CryptGenRandom(IntPtr hProv, int dwLen, byte[] pbBuffer);

		[DllImport("crypt32.dll", EntryPoint = "CertVerifyCertificateChainPolicy", SetLastError = true)]
		public static extern int CertVerifyCertificateChainPolicy(IntPtr pszPolicyOID, IntPtr pChainContext, ref CERT_CHAIN_POLICY_PARA pPolicyPara, ref CERT_CHAIN_POLICY_STATUS pPolicyStatus);

		/// <summary>
		/// The password marshals as UTF-16; pPFX points to a CRYPTOAPI_BLOB holding the PFX bytes.
		/// </summary>
		[DllImport("crypt32.dll", EntryPoint = "PFXImportCertStore", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr PFXImportCertStore(IntPtr pPFX, string szPassword, uint dwFlags);

		[DllImport("crypt32.dll", EntryPoint = "PFXVerifyPassword", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern int PFXVerifyPassword(IntPtr pPFX, string szPassword, int dwFlags);

		[DllImport("crypt32.dll", EntryPoint = "PFXIsPFXBlob", SetLastError = true)]
		public static extern int PFXIsPFXBlob(IntPtr pPFX);

		/// <summary>
		/// Returns the status with three error bits moved above the 32-bit range. The three source
		/// bits and three target bits are disjoint, so the checks do not affect one another.
		/// </summary>
		public static long MapChainStatus(long status)
		{
			// Zero means no errors, so it returns at once.
			if (status == 0)
			{
				return 0L;
			}
			// Weak signature, 1048576, is cleared (-1048577 is its complement) and 0x40000000000
			// is set in its place.
			if ((status & 1048576) != 0)
			{
				status = (status & -1048577) | 0x40000000000L;
			}
			// Explicit distrust, 0x4000000, becomes 0x8000000000.
			if ((status & 0x4000000) != 0)
			{
				status = (status & -67108865) | 0x8000000000L;
			}
			// Unsupported critical extension, 0x8000000, becomes 0x400000000. For example,
			// 0x8000001 maps to 0x400000001, and the time-validity bit 1 passes through unchanged.
			if ((status & 0x8000000) != 0)
			{
				status = (status & -134217729) | 0x400000000L;
			}
			return status;
		}
	}
}
