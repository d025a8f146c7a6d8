/*
 * Converts the TLS handshake messages HelloRequest, ClientHello, Certificate and
 * CertificateRequest between raw byte buffers and objects. Each class has a constructor that
 * parses a received message, a constructor that builds an outgoing one, a Length property and a
 * Write override. Most parsers read from the message's 4-byte handshake header, and each Length
 * includes that header. Write lets the base class emit the header and then lays out the body, so a
 * caller sizing its buffer from Length depends on the two agreeing byte for byte. Failed bounds
 * checks raise TlsException with DecodeError.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// A message with no body: Length is only the 4-byte header, and the parsing constructor
	/// ignores its buffer.
	/// </summary>
	internal class TLS_HelloRequest : TLS_Handshake
	{
		public TLS_HelloRequest(byte[] buffer, int offset, int length): base(Handshake.HelloRequest)
		{
		}

		public TLS_HelloRequest() : base(Handshake.HelloRequest)
		{
		}

		public override int Length => 4;

		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
		}
	}

	internal
	class TLS_ClientHello: TLS_HelloHandshake
	{
		/// <summary>
		/// Protocol version as a 16-bit number, major byte high.
		/// </summary>
		int version;
		/// <summary>
		/// 32-byte client random.
		/// </summary>
		byte[] nonce;
		byte[] sessionid;
		byte[] cipherSpecs;
		byte[] compressionMethods;

		/// <summary>
		/// ASCII host name for the server_name extension, or null when none is sent.
		/// </summary>
		byte[] extensionSNI;

		public
		TLS_ClientHello(byte[] buffer, int offset, int length) : base(Handshake.ClientHello)
		{
			// When the byte at offset+1 is 2 or more, the input is parsed by ParseSslv2 instead of
			// the header-based layout below.
			if (buffer[offset + 1] >= 2)
			{
				ParseSslv2(buffer, offset, length);
				return;
			}

			if (length < 37)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "ClientHello"));
			// The byte at offset+38 is the session id length, which follows the 4-byte header,
			// 2-byte version and 32-byte random; it must be at most 32 and fit in the message.
			if (buffer[offset + 38] < 0 || buffer[offset + 38] > 32 || length - buffer[offset + 38] - 42 < 0)
				throw new TlsException(AlertDescription.DecodeError, "Message with invalid SessionID.");
			int lastByte = offset + length;
			version = (buffer[offset + 4] << 8) + buffer[offset + 5];
			nonce = new byte[32];
			Array.Copy(buffer, offset + 6, nonce, 0, 32);
			offset += 38;

			int len = buffer[offset];
			sessionid = new byte[len];
			offset += 1;
			if (len > 0)
			{
				Array.Copy(buffer, offset, sessionid, 0, len);
				offset += len;
			}

			len = (buffer[offset] << 8) + buffer[offset + 1];
			cipherSpecs = new byte[len];
			offset += 2;
			if (len > 0)
			{
				Array.Copy(buffer, offset, cipherSpecs, 0, len);
				offset += len;
			}

			len = buffer[offset];
			compressionMethods = new byte[len];
			offset += 1;
			if (len > 0)
			{
				Array.Copy(buffer, offset, compressionMethods, 0, len);
				offset += len;
			}
			// Extensions are optional, and parsing of them starts only if at least a 2-byte length
			// remains; the whole block is stored raw for the base class's extension lookups.
			if (lastByte >= offset + 2)
			{
				len = (buffer[offset] << 8) + buffer[offset + 1];
				offset += 2;
				if (lastByte < offset + len)
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "ClientHello"));
				extensions = new byte[len];
				Array.Copy(buffer, offset, extensions, 0, len);
				offset += len;
			}
		}

		public
		TLS_ClientHello(TlsProtocol version, TlsCipherSuite suite, bool includeRenegExtension, TlsParameters parms,
			byte[] sessionId, string serverName, byte[] renegotiationInfo)
			: base(Handshake.ClientHello)
		{
			this.version = (int) version;
			// The random begins with the current Unix time in seconds as 4 big-endian bytes, for
			// example secs 0x5F3A1B2C gives 5F 3A 1B 2C; the helper fills the other 28 bytes.
			DateTime tmp = DateTime.Now;
			TimeSpan t = tmp.ToUniversalTime() - new DateTime(1970, 1, 1);
			long secs = (long) t.TotalSeconds;
			nonce = new byte[32];
			nonce[0] = (byte) ((secs >> 24) & 0xff);
			nonce[1] = (byte) ((secs >> 16) & 0xff);
			nonce[2] = (byte) ((secs >> 8) & 0xff);
			nonce[3] = (byte) (secs & 0xff);
			Rebex.Helpers.MathHelper.GetNonZeroRndBytes(nonce, 4, 28);

			if (sessionId == null)
				this.sessionid = new byte[0];
			else
				this.sessionid = sessionId;

			// The preferred suites are filtered against the requested suite, and each result is
			// written as its 2-byte wire code in that order.
			ICollection<TlsCipherSuite> suites = parms.GetPreferredSuites();
			ICollection<TlsCipherSuite> suites2 = TlsCipher.FilterPriorityList(suite, suites);
			MemoryStream ms = new MemoryStream();
			foreach (TlsCipherSuite tcs in suites2)
			{
				int ise = (int) TlsCipher.CipherCodeOf(tcs);
				ms.WriteByte((byte) (ise >> 8));
				ms.WriteByte((byte) (ise & 0xff));
			}
			// The renegotiation signalling value is appended as a pseudo cipher suite, only for
			// TLS 1.0 and later when requested.
			if (includeRenegExtension && version >= TlsProtocol.TLS10)
			{
				int ise = (int) CipherSuiteCode.EMPTY_RENEGOTIATION_INFO_SCSV;
				ms.WriteByte((byte) (ise >> 8));
				ms.WriteByte((byte) (ise & 0xff));
			}

			this.cipherSpecs = ms.ToArray();

			// One compression method, value 0.
			compressionMethods = new byte[1];

			// Extensions are only attached for TLS 1.0 and later; renegotiationInfo is stored as
			// already-encoded extension bytes and copied verbatim by Write.
			if (version >= TlsProtocol.TLS10)
			{
				if (!string.IsNullOrEmpty(serverName))
				{
					extensionSNI = EncodingTools.ASCII.GetBytes(serverName);
				}
				if (renegotiationInfo != null && renegotiationInfo.Length > 0)
				{
					extensions = renegotiationInfo;
				}
			}
		}

		public override int Length 
		{
			get
			{
				// 42 counts the 4-byte header, 2-byte version, 32-byte random, and the length
				// prefixes of session id (1), cipher list (2) and compressions (1).
				int a = 42;
				a += sessionid.Length + cipherSpecs.Length + compressionMethods.Length;
				int n = extensionSNI == null && extensions == null ? 0 : 2;
				// An SNI extension adds 9 bytes of framing, so the name "a.com" costs 14 bytes;
				// the 2-byte block length is added only if any extension exists.
				return a + n + (extensionSNI == null ? 0 : 9+extensionSNI.Length) + (extensions == null ? 0 : extensions.Length);
			}
		}

		public int Version => version;
		public byte[] Nonce => nonce;
		public byte[] SessionId => sessionid;

		/// <summary>
		/// Reads the EllipticCurves extension as a 2-byte length followed by 2-byte entries and
		/// returns the first entry the settings support for the protocol, or null.
		/// </summary>
		public int? GetSslType(TlsParameters tlsSettings, TlsProtocol protocol)
		{
			byte[] cipherSpec = GetExtension(ExtensionType.EllipticCurves);
			if (cipherSpec == null || cipherSpec.Length < 2)
				return null;

			// cplen is the end index of the list including its prefix; data 00 04 00 17 00 18
			// gives cplen 6, so 0x0017 and then 0x0018 are checked.
			int cplen = 2 + (cipherSpec[0] * 256 + cipherSpec[1]);
			if ((cplen & 1) != 0 || cplen > cipherSpec.Length)
				return null;
			for (int i = 2; i < cplen; i += 2)
			{
				int cipher = cipherSpec[i] * 256 + cipherSpec[i + 1];
				if (tlsSettings.SupportsCipher(cipher, protocol))
					return cipher;
			}
			return null;
		}

		/// <summary>
		/// Returns the renegotiation_info extension body if present; otherwise, if the cipher list
		/// carries the renegotiation signalling value, a single zero byte stands for an empty body;
		/// otherwise null.
		/// </summary>
		public byte[] GetSslRenegExtension()
		{
			byte[] ext = GetExtension(ExtensionType.RenegotiationInfo);
			if (ext != null)
				return ext;
			for (int i = 0; i < cipherSpecs.Length; i += 2)
			{
				var actual = (CipherSuiteCode)((cipherSpecs[i] << 8) + cipherSpecs[i + 1]);
				if (actual == CipherSuiteCode.EMPTY_RENEGOTIATION_INFO_SCSV)
					return new byte[1];
			}
			return null;
		}

		/// <summary>
		/// Maps each recognized suite to the wire code it came from and skips unknown codes;
		/// Dictionary.Add throws if two codes resolve to the same suite.
		/// </summary>
		public Dictionary<TlsCipherSuite, CipherSuiteCode> CipherSuites()
		{
			Dictionary<TlsCipherSuite, CipherSuiteCode> list = new Dictionary<TlsCipherSuite, CipherSuiteCode>();
			for (int i = 0; i < cipherSpecs.Length; i += 2)
			{
				var ec = (CipherSuiteCode)((cipherSpecs[i] << 8) + cipherSpecs[i + 1]);
				TlsCipherSuite suite = TlsCipher.CipherSuiteOf(ec);
				if (suite != TlsCipherSuite.None)
					list.Add(suite, ec);
			}
			return list;
		}

		/// <summary>
		/// The buffer must hold Length bytes from offset; fields follow the base-written header in
		/// the same order Length counts them.
		/// </summary>
		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
			buffer[offset + 4] = (byte)((version >> 8) & 0xff);
			buffer[offset + 5] = (byte)(version & 0xff);
			offset += 6;
			nonce.CopyTo(buffer, offset);
			offset += nonce.Length;
			buffer[offset] = (byte)sessionid.Length;
			sessionid.CopyTo(buffer, offset + 1);
			offset += 1 + sessionid.Length;
			buffer[offset] = (byte)(cipherSpecs.Length >> 8);
			buffer[offset + 1] = (byte)(cipherSpecs.Length & 0xff);
			cipherSpecs.CopyTo(buffer, offset + 2);
			offset += 2 + cipherSpecs.Length;
			buffer[offset] = (byte)compressionMethods.Length;
			compressionMethods.CopyTo(buffer, offset + 1);
			offset += 1 + compressionMethods.Length;
			if (extensionSNI != null || extensions != null)
			{
				int tmp = (extensionSNI == null ? 0 : (9 + extensionSNI.Length)) + (extensions == null ? 0 : extensions.Length);
				buffer[offset] = (byte)(tmp >> 8);
				buffer[offset + 1] = (byte)(tmp & 0xff);
				offset += 2;
			}
			if (extensionSNI != null)
			{
				int ln = extensionSNI.Length;
				buffer[offset] = 0;
				buffer[offset + 1] = 0;
				buffer[offset + 2] = (byte)((ln + 5) >> 8);
				buffer[offset + 3] = (byte)((ln + 5) & 0xff);
				buffer[offset + 4] = (byte)((ln + 3) >> 8);
				buffer[offset + 5] = (byte)((ln + 3) & 0xff);
				buffer[offset + 6] = 0;
				buffer[offset + 7] = (byte)(ln >> 8);
				buffer[offset + 8] = (byte)(ln & 0xff);
				extensionSNI.CopyTo(buffer, offset + 9);
				offset += 9 + extensionSNI.Length;
			}
			if (extensions != null)
			{
				extensions.CopyTo(buffer, offset);
			}
		}

		/// <summary>
		/// Here the layout has no 4-byte handshake header: version sits at offset+1, then three
		/// 2-byte lengths for cipher specs, session id and challenge, then data from offset+9.
		/// </summary>
		void ParseSslv2(byte[] buffer, int offset, int length)
		{
			if (length < 9)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "ClientHello"));
			version = (buffer[offset + 1] << 8) + buffer[offset + 2];
			int cipherSpecLen = (buffer[offset + 3] << 8) + buffer[offset + 4];
			int sessionIdLen = (buffer[offset + 5] << 8) + buffer[offset + 6];
			int nonceLen = (buffer[offset + 7] << 8) + buffer[offset + 8];
			if (cipherSpecLen % 3 != 0 || 9 + cipherSpecLen + sessionIdLen + nonceLen > length)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "ClientHello"));
			ArrayList arl = new ArrayList();
			int i = offset + 9;
			// SSLv2 cipher entries are 3 bytes; only those whose first byte is 0 are kept, as
			// their last two bytes, giving the same 2-byte list as a TLS hello.
			for (int j = 0; j < cipherSpecLen; j += 3)
			{
				if (buffer[i] == 0)
				{
					var idx = arl.Add(buffer[i + 1]);
					idx = arl.Add(buffer[i + 2]);
				}
				i += 3;
			}
			cipherSpecs = (byte[])arl.ToArray(typeof(byte));
			sessionid = new byte[sessionIdLen];
			Array.Copy(buffer, i, sessionid, 0, sessionIdLen);
			i += sessionIdLen;
			nonce = new byte[32];
			// A challenge up to 32 bytes is right-aligned in the zero-filled random, so 16 bytes
			// land in positions 16 to 31; a longer one contributes only its last 32 bytes.
			if (nonceLen > 0)
			{
				if (nonceLen <= 32)
					Array.Copy(buffer, i, nonce, 32 - nonceLen, nonceLen);
				else
					Array.Copy(buffer, i + nonceLen - 32, nonce, 0, 32);
			}
			i += nonceLen;
			compressionMethods = new byte[0];
		}
	}

	internal
	class TLS_Certificate : TLS_Handshake
	{
		/// <summary>
		/// Parsed or supplied chain, written in its order.
		/// </summary>
		CertificateChain certs;
		/// <summary>
		/// Byte length of the certificate list body, which is each certificate plus its 3-byte
		/// length prefix.
		/// </summary>
		int certslen;

		public
		TLS_Certificate(byte[] buffer, int offset, int length): base(Handshake.Certificate)
		{
			int o = offset + 4;
			if (offset + length < o + 3)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "Certificate"));

			// The list body starts with a 3-byte total length; each entry then has its own 3-byte
			// length and DER bytes, and every read is bounded by offset+length.
			int certsLen = buffer[o] * 0x10000 + buffer[o + 1] * 0x100 + buffer[o + 2];
			certslen = certsLen;
			o += 3;

			int end = o + certsLen;
			certs = new CertificateChain();
			// The loop runs until the declared total is consumed, and certslen keeps that declared
			// total rather than a recount.
			while (o < end)
			{
				if (offset + length < o + 3)
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "Certificate"));

				certsLen = buffer[o] * 0x10000 + buffer[o + 1] * 0x100 + buffer[o + 2];
				if (offset + length < o + 3 + certsLen)
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "Certificate"));

				byte[] raw = new byte[certsLen];
				Array.Copy(buffer, o + 3, raw, 0, certsLen);
				Certificate cert = new Certificate(raw);

				int idx = certs.Add(cert);
				o += 3 + certsLen;
			}
		}

		public
		TLS_Certificate(CertificateChain certs) : base(Handshake.Certificate)
		{
			this.certs = certs;
			this.certslen = 0;
			// Two certificates of 1000 and 800 bytes give certslen 1806, and Length then adds 7
			// for the header and list prefix, giving 1813.
			for (int i = 0; i < this.certs.Count; i++)
			{
				this.certslen += 3 + this.certs[i].GetRawCertData().Length;
			}
		}

		public override int Length { get { return certslen + 7; } }

		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
			offset += 4;
			buffer[offset] = (byte)((certslen >> 16) & 0xff);
			buffer[offset + 1] = (byte)((certslen >> 8) & 0xff);
			buffer[offset + 2] = (byte)(certslen & 0xff);
			offset += 3;
			for (int i = 0; i < this.certs.Count; i++)
			{
				byte[] raw = certs[i].GetRawCertData();
				buffer[offset] = (byte)((raw.Length >> 16) & 0xff);
				buffer[offset + 1] = (byte)((raw.Length >> 8) & 0xff);
				buffer[offset + 2] = (byte)(raw.Length & 0xff);
				offset += 3;
				raw.CopyTo(buffer, offset);
				offset += raw.Length;
			}
		}

		public CertificateChain Certificates => certs;
	}

	internal
	class TLS_CertificateRequest : TLS_Handshake
	{
		/// <summary>
		/// Accepted client certificate types, one byte each.
		/// </summary>
		byte[] types;
		/// <summary>
		/// Signature and hash pairs, sent and parsed only for TLS 1.2 and later; null for older
		/// versions.
		/// </summary>
		ushort[] algs;
		/// <summary>
		/// Acceptable issuer names.
		/// </summary>
		DistinguishedName[] names;

		public TLS_CertificateRequest(DistinguishedName[] names, TlsProtocol version): base(Handshake.CertificateRequest)
		{
			this.names = names;

			this.types = new byte[2] { (byte)RequestType.RsaSign, (byte)RequestType.DssSign };

			if (version >= TlsProtocol.TLS12)
			{
				this.algs = new ushort[] { 0x0101 /* RSA, MD5 */, 0x0201 /* RSA, SHA1 */,
					0x0401 /* RSA, SHA256 */, 0x0501 /* RSA, SHA384 */, 0x0601 /* RSA, SHA512 */,
					0x0202 /* DSS, SHA1 */ /* note: (sensibly) no support for DSA+MD5 */ };
			}
		}

		/// <summary>
		/// Body layout: 1-byte length and type bytes, then for TLS 1.2 a 2-byte even-length list of
		/// 2-byte algorithm pairs, then a 2-byte total length followed by entries of 2-byte length
		/// plus DER name.
		/// </summary>
		public TLS_CertificateRequest(byte[] buffer, int offset, int length, TlsProtocol version): base(Handshake.CertificateRequest)
		{
			int o = offset + 4;
			if (offset + length < o + 1)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

			int len = buffer[o];
			o++;
			if (offset + length < o + len)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

			this.types = new byte[len];
			Array.Copy(buffer, o, this.types, 0, len);
			o += len;

			if (version >= TlsProtocol.TLS12)
			{
				if (offset + length < o + 2)
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

				len = buffer[o] * 256 + buffer[o + 1];
				o += 2;
				if ((offset + length < o + len) || ((len & 1) != 0))
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

				len = (len >> 1);
				this.algs = new ushort[len];
				for (int j = 0; j < len; j++)
				{
					this.algs[j] = (ushort)(buffer[o] * 256 + buffer[o + 1]);
					o += 2;
				}
			}

			if (offset + length < o + 2)
				throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

			len = buffer[o] * 256 + buffer[o + 1];
			o += 2;
			int last = o + len;
			ArrayList arNames = new ArrayList();
			while (o < last)
			{
				if (offset + length < o + 2)
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

				len = buffer[o] * 256 + buffer[o + 1];
				if (offset + length < o + 2 + len)
					throw new TlsException(AlertDescription.DecodeError, string.Format("Invalid {0} message.", "CertificateRequest"));

				byte[] raw = new byte[len];
				Array.Copy(buffer, o + 2, raw, 0, len);
				DistinguishedName name = new DistinguishedName(raw);
				int idx = arNames.Add(name);
				o += 2 + len;
			}
		
			this.names = (DistinguishedName[])arNames.ToArray(typeof(DistinguishedName));
		}

		public DistinguishedName[] Names => names;

		/// <summary>
		/// Adds header (4), types with their prefix, the algorithm list with its prefix if present,
		/// the 2-byte name list prefix and each name with its 2-byte prefix.
		/// </summary>
		public override int Length
		{
			get
			{
				int len = 4;
				len += 1 + types.Length;
				if (algs != null)
					len += 2 + algs.Length * 2;
				len += 2;
				for (int i = 0; i < names.Length; i++) len += names[i].ToArray().Length + 2;

				return len;
			}
		}

		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
			offset += 4;
			buffer[offset] = (byte)types.Length;
			offset += 1;
			types.CopyTo(buffer, offset);
			offset += types.Length;
			if (algs != null)
			{
				int len = algs.Length * 2;
				buffer[offset] = (byte)((len >> 8) & 0xff);
				buffer[offset + 1] = (byte)(len & 0xff);
				offset += 2;
				for (int i = 0; i < algs.Length; i++)
				{
					buffer[offset] = (byte)(algs[i] >> 8);
					buffer[offset + 1] = (byte)(algs[i] & 0xff);
					offset += 2;
				}
			}
			// Two bytes are skipped for the name list length, the names are written, and the
			// length is then filled in from how far offset advanced; names of 50 and 70 bytes give
			// 124.
			offset += 2;
			int x = offset;
			for (int i = 0; i < names.Length; i++)
			{
				byte[] raw = names[i].ToArray();
				buffer[offset] = (byte)((raw.Length >> 8) & 0xff);
				buffer[offset + 1] = (byte)(raw.Length & 0xff);
				offset += 2;
				raw.CopyTo(buffer, offset);
				offset += raw.Length;
			}
			offset -= x;
			buffer[x - 2] = (byte)((offset >> 8) & 0xff);
			buffer[x - 1] = (byte)(offset & 0xff);
		}
	}
}
