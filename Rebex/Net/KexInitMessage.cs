using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Rebex.Security.Cryptography;

namespace Rebex.Net {
#pragma warning restore 1591
#pragma warning restore 1591
	/// <summary>
	/// Holds one side's list of offered methods. One instance is built locally from SshParameters,
	/// another is parsed from the peer's packet, and the selection methods compare the two.
	/// </summary>
	internal class KexInitMessage: TransportMessage {
		private byte[] cookie;
		private string[] languagesClientToServer;
		private string[] languagesServerToClient;
		private bool firstKexPacketFollows;

		private string[] kexAlgorithms;
		internal string[] KexAlgorithms {
			get {
				return kexAlgorithms;
			}
			private set {
				kexAlgorithms = value;
			}
		}

		private string[] serverHostKeyAlgorithms;
		internal string[] ServerHostKeyAlgorithms {
			get {
				return serverHostKeyAlgorithms;
			}
			private set {
				serverHostKeyAlgorithms = value;
			}
		}

		private string[] encryptionAlgorithmsClientToServer;
		internal string[] EncryptionAlgorithmsClientToServer {
			get {
				return encryptionAlgorithmsClientToServer;
			}
			private set {
				encryptionAlgorithmsClientToServer = value;
			}
		}

		private string[] encryptionAlgorithmsServerToClient;
		internal string[] EncryptionAlgorithmsServerToClient {
			get {
				return encryptionAlgorithmsServerToClient;
			}
			private set {
				encryptionAlgorithmsServerToClient = value;
			}
		}

		private string[] macAlgorithmsClientToServer;
		internal string[] MacAlgorithmsClientToServer {
			get {
				return macAlgorithmsClientToServer;
			}
			private set {
				macAlgorithmsClientToServer = value;
			}
		}

		private string[] macAlgorithmsServerToClient;
		internal string[] MacAlgorithmsServerToClient {
			get {
				return macAlgorithmsServerToClient;
			}
			private set {
				macAlgorithmsServerToClient = value;
			}
		}

		private string[] compressionAlgorithmsClientToServer;
		internal string[] CompressionAlgorithmsClientToServer {
			get {
				return compressionAlgorithmsClientToServer;
			}
			private set {
				compressionAlgorithmsClientToServer = value;
			}
		}

		private string[] compressionAlgorithmsServerToClient;
		internal string[] CompressionAlgorithmsServerToClient {
			get {
				return compressionAlgorithmsServerToClient;
			}
			private set {
				compressionAlgorithmsServerToClient = value;
			}
		}

		public KexInitMessage(SshParameters parameters, string remoteVersion) {
			// The 16 cookie bytes are filled by the helper call below and written unchanged into
			// the encoded packet.
			cookie = new byte[16];
			Rebex.Helpers.BinaryHelper.FillRandom(cookie, 0, cookie.Length);

			SshEncryptionAlgorithm allowed = parameters.EncryptionAlgorithms;
			var preferred = parameters.GetEncryptionAlgorithms();
			bool isOldOpenSsh = false;

			bool useCbc = (parameters.EncryptionModes & SshEncryptionMode.CBC) != 0;
			bool useCtr = (parameters.EncryptionModes & SshEncryptionMode.CTR) != 0;
			if (useCtr) {
				// Only checked when CTR is enabled. A remote version string containing "OpenSSH_4"
				// moves CBC names ahead of CTR names in the list below.
				if (remoteVersion.IndexOf("OpenSSH_4") >= 0) {
					isOldOpenSsh = true;
				}
			}

			ServerHostKeyAlgorithms = parameters.GetHostKeyAlgorithmNames(true, SshHostKeyAlgorithm.Any, SshHostKeyAlgorithm.Any);
			KexAlgorithms = parameters.GetKeyExchangeAlgorithmNames(true);

			// Names listed here are dropped only when no preferred order is given. When one is
			// given, GetAlgorithmsToTry ignores this list.
			var excluded = new[] { "arcfour" };

			if (!CryptoHelper.UseFipsAlgorithmsOnly) {
				// Old OpenSSH peer with both modes enabled: CBC names first, then RC4, then CTR.
				if (useCtr && useCbc != false && isOldOpenSsh != false) {
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"aes256-cbc", "aes192-cbc", "aes128-cbc", "3des-cbc", "twofish256-cbc", "twofish192-cbc", "twofish128-cbc", "twofish-cbc", "blowfish-cbc", "arcfour256", "arcfour128", "arcfour", "aes256-ctr", "aes192-ctr", "aes128-ctr", "3des-ctr", "twofish256-ctr", "twofish192-ctr", "twofish128-ctr", "blowfish-ctr"},
						new Enum[] {SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.TripleDES, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Blowfish, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.TripleDES, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Blowfish},
						preferred, excluded);
				}
				else if (useCtr && useCbc != false) {
					// Both modes enabled: each cipher family offers CTR before CBC.
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"aes256-ctr", "aes192-ctr", "aes128-ctr", "aes256-cbc", "aes192-cbc", "aes128-cbc", "3des-ctr", "3des-cbc", "twofish256-ctr", "twofish192-ctr", "twofish128-ctr", "twofish256-cbc", "twofish192-cbc", "twofish128-cbc", "twofish-cbc", "blowfish-ctr", "blowfish-cbc", "arcfour256", "arcfour128", "arcfour"},
						new Enum[] {SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.TripleDES, SshEncryptionAlgorithm.TripleDES, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Blowfish, SshEncryptionAlgorithm.Blowfish, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4},
						preferred, excluded);
				}
				else if (useCbc) {
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"aes256-cbc", "aes192-cbc", "aes128-cbc", "3des-cbc", "twofish256-cbc", "twofish192-cbc", "twofish128-cbc", "twofish-cbc", "blowfish-cbc", "arcfour256", "arcfour128", "arcfour"},
						new Enum[] {SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.TripleDES, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Blowfish, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4},
						preferred, excluded);
				}
				else if (useCtr) {
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"aes256-ctr", "aes192-ctr", "aes128-ctr", "3des-ctr", "twofish256-ctr", "twofish192-ctr", "twofish128-ctr", "blowfish-ctr", "arcfour256", "arcfour128", "arcfour"},
						new Enum[] {SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.TripleDES, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Twofish, SshEncryptionAlgorithm.Blowfish, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4},
						preferred, excluded);
				}
				else {
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"arcfour256", "arcfour128", "arcfour"},
						new Enum[] {SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4, SshEncryptionAlgorithm.RC4},
						preferred, excluded);
				}
			}
			else if (useCbc) {
				if (!SymmetricKeyAlgorithm.IsSupported(SymmetricKeyAlgorithmId.AES)) {
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"3des-cbc"},
						new Enum[] {SshEncryptionAlgorithm.TripleDES},
						preferred, excluded);
				}
				else {
					EncryptionAlgorithmsClientToServer = GetAlgorithmsToTry(allowed,
						new[] {"aes256-cbc", "aes192-cbc", "aes128-cbc", "3des-cbc"},
						new Enum[] {SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.AES, SshEncryptionAlgorithm.TripleDES},
						preferred, excluded);
				}
			}
			else {
				// An empty list makes cipher matching find nothing, so no cipher can be agreed.
				EncryptionAlgorithmsClientToServer = new string[0];
			}

			MacAlgorithmsClientToServer = parameters.GetMacAlgorithmNames(true);
			// The same three names are always offered, and only their order follows the
			// Compression setting. "none" is first when compression is off.
			if (!parameters.Compression) {
				CompressionAlgorithmsClientToServer = new[] { "none", "zlib", "zlib@openssh.com" };
			} else {
				CompressionAlgorithmsClientToServer = new[] { "zlib", "zlib@openssh.com", "none" };
			}

			languagesClientToServer = new string[0];

			// Both directions share the same array instances, so the server-to-client lists always
			// equal the client-to-server lists for a locally built offer.
			EncryptionAlgorithmsServerToClient = EncryptionAlgorithmsClientToServer;
			MacAlgorithmsServerToClient = MacAlgorithmsClientToServer;
			CompressionAlgorithmsServerToClient = CompressionAlgorithmsClientToServer;

			languagesServerToClient = languagesClientToServer;
		}

		/// <summary>
		/// Parses the peer's packet. The lists are read in the same order that Write writes them.
		/// </summary>
		public KexInitMessage(byte[] data, int offset, int count, Encoding encoding) {
			TransportMessageReader reader = new TransportMessageReader(data, offset, count, encoding);
			byte packetType = reader.ReadByte();
			if (packetType != 20) {
				throw new SshException(SSO.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", packetType));
			}

			cookie = reader.ReadBytes(16);
			KexAlgorithms = reader.ReadNameList();
			ServerHostKeyAlgorithms = reader.ReadNameList();
			EncryptionAlgorithmsClientToServer = reader.ReadNameList();
			EncryptionAlgorithmsServerToClient = reader.ReadNameList();
			MacAlgorithmsClientToServer = reader.ReadNameList();
			MacAlgorithmsServerToClient = reader.ReadNameList();
			CompressionAlgorithmsClientToServer = reader.ReadNameList();
			CompressionAlgorithmsServerToClient = reader.ReadNameList();

			languagesClientToServer = reader.ReadNameList();
			languagesServerToClient = reader.ReadNameList();
			firstKexPacketFollows = reader.ReadBoolean();
			// Read only to consume the trailing field. The value is not kept.
			uint reserved = reader.ReadUInt32();
		}

		public bool FirstKexPacketFollows {
			get {
				return firstKexPacketFollows;
			}
		}

		/// <summary>
		/// True only when both sides list the same first key exchange and the same first host key
		/// algorithm. An empty list on either side gives false.
		/// </summary>
		public bool FirstGuessMatches(KexInitMessage other) {
			if (KexAlgorithms.Length == 0 || other.KexAlgorithms.Length == 0) {
				return false;
			}

			if (ServerHostKeyAlgorithms.Length == 0 || other.ServerHostKeyAlgorithms.Length == 0) {
				return false;
			}


			if (KexAlgorithms[0] != other.KexAlgorithms[0]) {
				return false;
			}

			if (ServerHostKeyAlgorithms[0] != other.ServerHostKeyAlgorithms[0]) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// The first argument sets the priority order and the second only filters it. Returns null
		/// when nothing matches, including when either list is empty.
		/// </summary>
		private static string FindFirstMatch(string[] clientList, string[] serverList) {
			for (int i = 0; i < clientList.Length; i++) {
				for (int j = 0; j < serverList.Length; j++) {
					if (clientList[i] == serverList[j]) {
						return serverList[j];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The other side's order decides the pick. A missing match yields null with both out
		/// values set to None. An unknown host key name throws, while an unknown key exchange name
		/// returns null.
		/// </summary>
		public SshKeyExchanger CreateKeyExchanger(KexInitMessage other, out SshKeyExchangeAlgorithm keyExchangeAlgorithm, out string keyExchangeName, out SshHostKeyAlgorithm hostKeyAlgorithm, out string hostKeyName) {
			keyExchangeName = FindFirstMatch(other.KexAlgorithms, KexAlgorithms);
			hostKeyName = FindFirstMatch(other.ServerHostKeyAlgorithms, ServerHostKeyAlgorithms);
			if (keyExchangeName == null || hostKeyName == null) {
				keyExchangeAlgorithm = SshKeyExchangeAlgorithm.None;
				hostKeyAlgorithm = SshHostKeyAlgorithm.None;
				return null;
			}
			switch (hostKeyName) {
				case "ssh-rsa":
				case "rsa-sha2-256":
				case "rsa-sha2-512":
				case "ssh-rsa-sha256@ssh.com":
					hostKeyAlgorithm = SshHostKeyAlgorithm.RSA;
					break;
				case "ssh-dss":
					hostKeyAlgorithm = SshHostKeyAlgorithm.DSS;
					break;
				case "x509v3-sign-rsa":
				case "x509v3-sign-dss":
				case "x509v3-sign-rsa-sha256@ssh.com":
					hostKeyAlgorithm = SshHostKeyAlgorithm.Certificate;
					break;
				case "ssh-ed25519":
					hostKeyAlgorithm = SshHostKeyAlgorithm.ED25519;
					break;
				case "ecdsa-sha2-nistp256":
					hostKeyAlgorithm = SshHostKeyAlgorithm.ECDsaNistP256;
					break;
				case "ecdsa-sha2-nistp384":
					hostKeyAlgorithm = SshHostKeyAlgorithm.ECDsaNistP384;
					break;
				case "ecdsa-sha2-nistp521":
					hostKeyAlgorithm = SshHostKeyAlgorithm.ECDsaNistP521;
					break;
				default:
					throw new NotSupportedException();
			}
			// group selects the exchange object: 0 for group exchange, -1 for elliptic curves, any
			// other value for a fixed group number.
			int group = 0;
			int keySize = 0;
			string curve = null;
			HashingAlgorithmId hashAlgorithm;
			switch (keyExchangeName) {
				case "diffie-hellman-group1-sha1":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroup1SHA1;
					hashAlgorithm = HashingAlgorithmId.SHA1;
					// This name maps to group 2, not 1.
					group = 2;
					break;
				case "diffie-hellman-group14-sha1":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroup14SHA1;
					hashAlgorithm = HashingAlgorithmId.SHA1;
					group = 14;
					break;
				case "diffie-hellman-group14-sha256":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA256;
					hashAlgorithm = HashingAlgorithmId.SHA256;
					group = 14;
					break;
				case "diffie-hellman-group15-sha512":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512;
					hashAlgorithm = HashingAlgorithmId.SHA512;
					group = 15;
					break;
				case "diffie-hellman-group16-sha512":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512;
					hashAlgorithm = HashingAlgorithmId.SHA512;
					group = 16;
					break;
				case "diffie-hellman-group17-sha512":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512;
					hashAlgorithm = HashingAlgorithmId.SHA512;
					group = 17;
					break;
				case "diffie-hellman-group18-sha512":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512;
					hashAlgorithm = HashingAlgorithmId.SHA512;
					group = 18;
					break;

				case "diffie-hellman-group-exchange-sha1":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA1;
					hashAlgorithm = HashingAlgorithmId.SHA1;
					break;
				case "diffie-hellman-group-exchange-sha256":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA256;
					hashAlgorithm = HashingAlgorithmId.SHA256;
					break;

				case "ecdh-sha2-nistp256":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.ECDiffieHellmanNistP256;
					hashAlgorithm = HashingAlgorithmId.SHA256;
					curve = "1.2.840.10045.3.1.7"; // secp256r1, X9_62_prime256v1
					keySize = 256;
					group = -1;
					break;
				case "ecdh-sha2-nistp384":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.ECDiffieHellmanNistP384;
					hashAlgorithm = HashingAlgorithmId.SHA384;
					curve = "1.3.132.0.34"; // secp384r1
					keySize = 384;
					group = -1;
					break;
				case "ecdh-sha2-nistp521":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.ECDiffieHellmanNistP521;
					hashAlgorithm = HashingAlgorithmId.SHA512;
					curve = "1.3.132.0.35"; // secp521r1
					keySize = 521;
					group = -1;
					break;

				case "curve25519-sha256@libssh.org":
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.Curve25519;
					hashAlgorithm = HashingAlgorithmId.SHA256;
					curve = "curve25519";
					keySize = 256;
					group = -1;
					break;
				default:
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.None;
					// Set only so that every path assigns the out values before returning.
					hashAlgorithm = 0;
					return null;
			}
			switch (group) {
				case 0: {
					// group exchange has no exchanger; KC does not offer it
					keyExchangeAlgorithm = SshKeyExchangeAlgorithm.None;
					return null;
				}
				case -1: {
					return new ECDHKeyExchanger(hostKeyName, curve, hashAlgorithm, keySize);
				}
				default: {
					return new DHKeyExchanger(KeyAgreementAlgorithm.GetDhGroupSize(group), hostKeyName, hashAlgorithm);
				}
			}
		}

		public SshCipher GetClientToServerCipher(KexInitMessage other) {
			string name = FindFirstMatch(other.EncryptionAlgorithmsClientToServer, EncryptionAlgorithmsClientToServer);
			// A name of null still reaches the constructor. Failure is reported by a null Name
			// instead.
			SshCipher cipher = new SshCipher(name, true);

			if (cipher.Name == null) {
				return null;
			}
			return cipher;
		}

		public SshCipher GetServerToClientCipher(KexInitMessage other) {
			// Uses false where GetClientToServerCipher uses true, so the constructor is told the direction.
			string name = FindFirstMatch(other.EncryptionAlgorithmsServerToClient, EncryptionAlgorithmsServerToClient);
			SshCipher cipher = new SshCipher(name, false);

			if (cipher.Name == null) {
				return null;
			}
			return cipher;
		}

		public SshMac GetClientToServerMac(KexInitMessage other) {
			string name = FindFirstMatch(other.MacAlgorithmsClientToServer, MacAlgorithmsClientToServer);
			return GetMacAlgorithm(name);
		}

		public SshMac GetServerToClientMac(KexInitMessage other) {
			string name = FindFirstMatch(other.MacAlgorithmsServerToClient, MacAlgorithmsServerToClient);
			return GetMacAlgorithm(name);
		}

		public string GetClientToServerCompression(KexInitMessage other) {
			string name = FindFirstMatch(other.CompressionAlgorithmsClientToServer, CompressionAlgorithmsClientToServer);
			return GetCompressionAlgorithm(name);
		}

		public string GetServerToClientCompression(KexInitMessage other) {
			string name = FindFirstMatch(other.CompressionAlgorithmsServerToClient, CompressionAlgorithmsServerToClient);
			return GetCompressionAlgorithm(name);
		}

		/// <summary>
		/// Anything other than the two zlib names, "none" included, gives null, which means no
		/// compression.
		/// </summary>
		private static string GetCompressionAlgorithm(string name) {
			switch (name) {
				case "zlib":
				case "zlib@openssh.com":
					return name;
			}
			return null;
		}

		/// <summary>
		/// The last two numbers pair the key length with the sent MAC length. For example,
		/// "hmac-sha1-96" uses a 20-byte SHA-1 key and cuts the MAC to 12 bytes.
		/// </summary>
		private static SshMac GetMacAlgorithm(string name) {
			switch (name) {
				case "hmac-md5":
					return new SshMac(name, HashingAlgorithmId.MD5, SshMacAlgorithm.MD5, 16, 16);
				case "hmac-md5-96":
					return new SshMac(name, HashingAlgorithmId.MD5, SshMacAlgorithm.MD5, 16, 12);
				case "hmac-sha1":
					return new SshMac(name, HashingAlgorithmId.SHA1, SshMacAlgorithm.SHA1, 20, 20);
				case "hmac-sha1-96":
					return new SshMac(name, HashingAlgorithmId.SHA1, SshMacAlgorithm.SHA1, 20, 12);
				case "hmac-sha2-256":
					return new SshMac(name, HashingAlgorithmId.SHA256, SshMacAlgorithm.SHA256, 32, 32);
				case "hmac-sha2-512":
					return new SshMac(name, HashingAlgorithmId.SHA512, SshMacAlgorithm.SHA512, 64, 64);
			}
			return null;
		}

		/// <summary>
		/// Field order must mirror the parsing constructor. The trailing zero fills the reserved
		/// field.
		/// </summary>
		public override void Write(TransportMessageWriter writer) {
			TransportMessage.WriteValue(writer, 20);
			TransportMessage.WriteValue(writer, cookie, true);
			TransportMessage.WriteValue(writer, KexAlgorithms);
			TransportMessage.WriteValue(writer, ServerHostKeyAlgorithms);
			TransportMessage.WriteValue(writer, EncryptionAlgorithmsClientToServer);
			TransportMessage.WriteValue(writer, EncryptionAlgorithmsServerToClient);
			TransportMessage.WriteValue(writer, MacAlgorithmsClientToServer);
			TransportMessage.WriteValue(writer, MacAlgorithmsServerToClient);
			TransportMessage.WriteValue(writer, CompressionAlgorithmsClientToServer);
			TransportMessage.WriteValue(writer, CompressionAlgorithmsServerToClient);
			TransportMessage.WriteValue(writer, languagesClientToServer);
			TransportMessage.WriteValue(writer, languagesServerToClient);
			TransportMessage.WriteValue(writer, firstKexPacketFollows);
			TransportMessage.WriteValue(writer, 0u);
		}

		/// <summary>
		/// Filters names by the allowed flag set, keeping only entries whose enum value shares a
		/// bit with it. names and algorithms are parallel arrays.
		/// </summary>
		private static string[] GetAlgorithmsToTry(Enum allowed, string[] names, Enum[] algorithms, string[] preferred = null, string[] excluded = null) {
			if (names.Length != algorithms.Length) {
				throw new ArgumentException(string.Format("Array length mismatch ({0}).", string.Join(",", names)));
			}

			if (preferred == null) {
				preferred = names;
			}

			var result = new List<string>();
			for (int i = 0; i < preferred.Length; i++) {
				int index;
				string name;
				// Reference comparison: true only when no preferred list was passed.
				if (preferred == names) {
					index = i;
					name = names[index];
					if (excluded != null && Array.IndexOf(excluded, name) >= 0) {
						continue;
					}
				}
				else {
					// With a preferred list, unknown names are skipped and duplicates are kept
					// once. excluded is not consulted in this path.
					name = preferred[i];
					index = Array.IndexOf(names, name);
					if (index < 0) { continue; }
					if (result.Contains(name)) { continue; }
				}

				// Both values are widened to Int64 so that any flags enum can be compared.
				if ((Convert.ToInt64(algorithms[index], CultureInfo.InvariantCulture) & Convert.ToInt64(allowed, CultureInfo.InvariantCulture)) != 0) {
					result.Add(name);
				}
			}
			return result.ToArray();
		}
	}
}
