// Written for the handshake messages of TLS_HelloAndCertificateMessages.cs: the hello base with its extensions, the extension
// types (RFC 4492, RFC 5746), the cipher suite codes (the IANA TLS Cipher Suite registry numbers of the suites
// TlsCipherSuite names, RFC 5246 appendix A.5, RFC 4346 A.5, RFC 5289, RFC 4492 and the TLS 1.0 export1024
// draft), the client certificate types (RFC 5246 7.4.4) and the random fill of the hello nonce.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>A hello message: its extensions block kept as it stands (type, length, data of each).</summary>
	internal abstract class TLS_HelloHandshake : TLS_Handshake
	{
		protected byte[] extensions;

		protected TLS_HelloHandshake(Handshake type) : base(type)
		{
		}

		/// <summary>The data of the extension of the type; null when the hello has none.</summary>
		public byte[] GetExtension(ExtensionType type)
		{
			if (extensions == null)
				return null;
			int o = 0;
			while (o + 4 <= extensions.Length)
			{
				int code = (extensions[o] << 8) + extensions[o + 1];
				int len = (extensions[o + 2] << 8) + extensions[o + 3];
				if (o + 4 + len > extensions.Length)
					throw new TlsException(AlertDescription.DecodeError, "Invalid hello extension.");
				if (code == (int)type)
				{
					byte[] data = new byte[len];
					Array.Copy(extensions, o + 4, data, 0, len);
					return data;
				}
				o += 4 + len;
			}
			return null;
		}
	}

	internal enum ExtensionType
	{
		ServerName = 0,
		EllipticCurves = 10,
		RenegotiationInfo = 0xff01
	}

	/// <summary>ClientCertificateType of a CertificateRequest.</summary>
	internal enum RequestType : byte
	{
		RsaSign = 1,
		DssSign = 2
	}

	/// <summary>The two-byte code of each cipher suite on the wire.</summary>
	internal enum CipherSuiteCode
	{
		RSA_EXPORT_WITH_RC4_40_MD5 = 0x0003,
		RSA_WITH_RC4_128_MD5 = 0x0004,
		RSA_WITH_RC4_128_SHA = 0x0005,
		RSA_EXPORT_WITH_RC2_CBC_40_MD5 = 0x0006,
		RSA_EXPORT_WITH_DES40_CBC_SHA = 0x0008,
		RSA_WITH_DES_CBC_SHA = 0x0009,
		RSA_WITH_3DES_EDE_CBC_SHA = 0x000A,
		DHE_DSS_EXPORT_WITH_DES40_CBC_SHA = 0x0011,
		DHE_DSS_WITH_DES_CBC_SHA = 0x0012,
		DHE_DSS_WITH_3DES_EDE_CBC_SHA = 0x0013,
		DHE_RSA_EXPORT_WITH_DES40_CBC_SHA = 0x0014,
		DHE_RSA_WITH_DES_CBC_SHA = 0x0015,
		DHE_RSA_WITH_3DES_EDE_CBC_SHA = 0x0016,
		DH_anon_EXPORT_WITH_RC4_40_MD5 = 0x0017,
		DH_anon_WITH_RC4_128_MD5 = 0x0018,
		DH_anon_EXPORT_WITH_DES40_CBC_SHA = 0x0019,
		DH_anon_WITH_DES_CBC_SHA = 0x001A,
		DH_anon_WITH_3DES_EDE_CBC_SHA = 0x001B,
		RSA_WITH_AES_128_CBC_SHA = 0x002F,
		DHE_DSS_WITH_AES_128_CBC_SHA = 0x0032,
		DHE_RSA_WITH_AES_128_CBC_SHA = 0x0033,
		DH_anon_WITH_AES_128_CBC_SHA = 0x0034,
		RSA_WITH_AES_256_CBC_SHA = 0x0035,
		DHE_DSS_WITH_AES_256_CBC_SHA = 0x0038,
		DHE_RSA_WITH_AES_256_CBC_SHA = 0x0039,
		DH_anon_WITH_AES_256_CBC_SHA = 0x003A,
		RSA_WITH_AES_128_CBC_SHA256 = 0x003C,
		RSA_WITH_AES_256_CBC_SHA256 = 0x003D,
		DHE_DSS_WITH_AES_128_CBC_SHA256 = 0x0040,
		RSA_EXPORT1024_WITH_DES_CBC_SHA = 0x0062,
		DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA = 0x0063,
		RSA_EXPORT1024_WITH_RC4_56_SHA = 0x0064,
		DHE_DSS_EXPORT1024_WITH_RC4_56_SHA = 0x0065,
		DHE_DSS_WITH_RC4_128_SHA = 0x0066,
		DHE_RSA_WITH_AES_128_CBC_SHA256 = 0x0067,
		DHE_DSS_WITH_AES_256_CBC_SHA256 = 0x006A,
		DHE_RSA_WITH_AES_256_CBC_SHA256 = 0x006B,
		DH_anon_WITH_AES_128_CBC_SHA256 = 0x006C,
		DH_anon_WITH_AES_256_CBC_SHA256 = 0x006D,
		EMPTY_RENEGOTIATION_INFO_SCSV = 0x00FF,
		ECDHE_RSA_WITH_RC4_128_SHA = 0xC011,
		ECDHE_RSA_WITH_3DES_EDE_CBC_SHA = 0xC012,
		ECDHE_RSA_WITH_AES_128_CBC_SHA = 0xC013,
		ECDHE_RSA_WITH_AES_256_CBC_SHA = 0xC014,
		ECDHE_RSA_WITH_AES_128_CBC_SHA256 = 0xC027,
		ECDHE_RSA_WITH_AES_256_CBC_SHA384 = 0xC028
	}

	internal partial class TlsCipher
	{
		/// <summary>The preference order of the suites, strongest first.</summary>
		internal static readonly TlsCipherSuite[] PreferenceOrder =
		{
			TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384, TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256,
			TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA, TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA,
			TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256, TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256,
			TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA, TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA,
			TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256, TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256,
			TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA, TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA,
			TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256, TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256,
			TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA, TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA,
			TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA, TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA,
			TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA, TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA
		};

		private static readonly Dictionary<TlsCipherSuite, CipherSuiteCode> codes = CreateCodes();

		private static Dictionary<TlsCipherSuite, CipherSuiteCode> CreateCodes()
		{
			// the two enums name each suite alike
			var result = new Dictionary<TlsCipherSuite, CipherSuiteCode>();
			foreach (CipherSuiteCode code in Enum.GetValues(typeof(CipherSuiteCode)))
			{
				TlsCipherSuite suite;
				if (Enum.TryParse(code.ToString(), out suite))
					result[suite] = code;
			}
			return result;
		}

		public static CipherSuiteCode CipherCodeOf(TlsCipherSuite suite)
		{
			CipherSuiteCode code;
			if (!codes.TryGetValue(suite, out code))
				throw new TlsException(AlertDescription.InternalError, "Unsupported cipher suite.");
			return code;
		}

		/// <summary>The suite of the code; None for a code TlsCipherSuite doesn't name.</summary>
		public static TlsCipherSuite CipherSuiteOf(CipherSuiteCode code)
		{
			foreach (KeyValuePair<TlsCipherSuite, CipherSuiteCode> pair in codes)
			{
				if (pair.Value == code)
					return pair.Key;
			}
			return TlsCipherSuite.None;
		}

		/// <summary>The suites of the list that the set holds, in the list's order.</summary>
		public static ICollection<TlsCipherSuite> FilterPriorityList(TlsCipherSuite suite, ICollection<TlsCipherSuite> suites)
		{
			var result = new List<TlsCipherSuite>();
			foreach (TlsCipherSuite s in suites)
			{
				if ((suite & s) == s)
					result.Add(s);
			}
			return result;
		}

		/// <summary>The suites that need TLS 1.2 (SHA-256/384 MACs, RFC 5246).</summary>
		public static bool NeedsTls12(TlsCipherSuite suite)
		{
			string name = suite.ToString();
			return name.EndsWith("SHA256", StringComparison.Ordinal) || name.EndsWith("SHA384", StringComparison.Ordinal);
		}
	}

	public partial class TlsParameters
	{
		/// <summary>The suites a hello offers, strongest first; the TLS 1.2 ones only when TLS 1.2 is allowed.</summary>
		internal ICollection<TlsCipherSuite> GetPreferredSuites()
		{
			var result = new List<TlsCipherSuite>();
			foreach (TlsCipherSuite suite in TlsCipher.PreferenceOrder)
			{
				if ((Version & TlsVersion.TLS12) != 0 || !TlsCipher.NeedsTls12(suite))
					result.Add(suite);
			}
			return result;
		}

		/// <summary>True when the code is of a suite these parameters offer for the protocol.</summary>
		internal bool SupportsCipher(int cipher, TlsProtocol protocol)
		{
			TlsCipherSuite suite = TlsCipher.CipherSuiteOf((CipherSuiteCode)cipher);
			return suite != TlsCipherSuite.None && GetPreferredSuites().Contains(suite)
				&& (protocol >= TlsProtocol.TLS12 || !TlsCipher.NeedsTls12(suite));
		}
	}
}

namespace Rebex.Helpers
{
	internal static class MathHelper
	{
		/// <summary>Fills count bytes from offset with random bytes none of which is zero.</summary>
		public static void GetNonZeroRndBytes(byte[] buffer, int offset, int count)
		{
			byte[] random = new byte[count];
			RandomNumberGenerator.Fill(random);
			for (int i = 0; i < count; i++)
			{
				while (random[i] == 0)
					random[i] = (byte)RandomNumberGenerator.GetInt32(1, 256);
				buffer[offset + i] = random[i];
			}
		}
	}
}
