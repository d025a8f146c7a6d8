using System;
using System.Collections.Generic;

namespace Rebex.Net
{
	[Flags]
	public enum SshKeyExchangeAlgorithm
	{
		None = 0,
		DiffieHellmanGroup1SHA1 = 0x01,
		DiffieHellmanGroup14SHA1 = 0x02,
		DiffieHellmanGroupExchangeSHA1 = 0x04,
		DiffieHellmanGroupExchangeSHA256 = 0x08,
		ECDiffieHellmanNistP256 = 0x10,
		ECDiffieHellmanNistP384 = 0x20,
		ECDiffieHellmanNistP521 = 0x40,
		Curve25519 = 0x80,
		DiffieHellmanOakleyGroupSHA256 = 0x100,
		DiffieHellmanOakleyGroupSHA512 = 0x200,
		Any = 0x3FF,
	}

	/// <summary>
	/// Algorithms and limits a client offers in the SSH key exchange.
	/// </summary>
	[Serializable]
	public class SshParameters
	{
		private string[] _preferredEncryptionAlgorithms;

		public SshParameters()
		{
			EncryptionAlgorithms = SshEncryptionAlgorithm.Any;
			EncryptionModes = SshEncryptionMode.Any;
			HostKeyAlgorithms = SshHostKeyAlgorithm.Any;
			KeyExchangeAlgorithms = SshKeyExchangeAlgorithm.Any;
			MacAlgorithms = SshMacAlgorithm.Any;
			AuthenticationMethods = SshAuthenticationMethod.Any;
			MinimumDiffieHellmanKeySize = 1024;
		}

		public SshEncryptionAlgorithm EncryptionAlgorithms { get; set; }
		public SshEncryptionMode EncryptionModes { get; set; }
		public SshHostKeyAlgorithm HostKeyAlgorithms { get; set; }
		public SshKeyExchangeAlgorithm KeyExchangeAlgorithms { get; set; }
		public SshMacAlgorithm MacAlgorithms { get; set; }
		public SshAuthenticationMethod AuthenticationMethods { get; set; }
		public bool Compression { get; set; }
		public int MinimumDiffieHellmanKeySize { get; set; }

		/// <summary>
		/// The encryption algorithm names in the preferred order, or null for the default order.
		/// </summary>
		public string[] GetEncryptionAlgorithms() { return _preferredEncryptionAlgorithms; }

		public void SetEncryptionAlgorithms(params string[] names) { _preferredEncryptionAlgorithms = names; }

		public SshParameters Clone() { return (SshParameters)MemberwiseClone(); }

		// the key types this library cannot verify
		private static readonly string[] UnsupportedHere = { "ssh-dss" };

		private static string[] Select(bool supportedOnly, Enum allowed, string[] names, Enum[] flags)
		{
			long mask = Convert.ToInt64(allowed);
			var result = new List<string>();
			for (int i = 0; i < names.Length; i++)
			{
				if ((Convert.ToInt64(flags[i]) & mask) == 0)
					continue;
				if (supportedOnly && Array.IndexOf(UnsupportedHere, names[i]) >= 0)
					continue;
				result.Add(names[i]);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Host key algorithm names, limited to HostKeyAlgorithms and the two given masks; with
		/// supportedOnly, names this platform cannot verify are left out.
		/// </summary>
		internal string[] GetHostKeyAlgorithmNames(bool supportedOnly, SshHostKeyAlgorithm allowed, SshHostKeyAlgorithm allowed2)
		{
			return Select(supportedOnly, HostKeyAlgorithms & allowed & allowed2,
				new[] { "ecdsa-sha2-nistp256", "ecdsa-sha2-nistp384", "ecdsa-sha2-nistp521", "ssh-ed25519", "rsa-sha2-512", "rsa-sha2-256", "ssh-rsa", "ssh-dss", "x509v3-sign-rsa" },
				new Enum[] { SshHostKeyAlgorithm.ECDsaNistP256, SshHostKeyAlgorithm.ECDsaNistP384, SshHostKeyAlgorithm.ECDsaNistP521, SshHostKeyAlgorithm.ED25519, SshHostKeyAlgorithm.RSA, SshHostKeyAlgorithm.RSA, SshHostKeyAlgorithm.RSA, SshHostKeyAlgorithm.DSS, SshHostKeyAlgorithm.Certificate });
		}

		/// <summary>
		/// Key exchange names in the order of preference.
		/// </summary>
		internal string[] GetKeyExchangeAlgorithmNames(bool supportedOnly)
		{
			return Select(supportedOnly, KeyExchangeAlgorithms,
				new[] { "curve25519-sha256@libssh.org", "ecdh-sha2-nistp256", "ecdh-sha2-nistp384", "ecdh-sha2-nistp521", "diffie-hellman-group14-sha256", "diffie-hellman-group16-sha512", "diffie-hellman-group18-sha512", "diffie-hellman-group15-sha512", "diffie-hellman-group17-sha512", "diffie-hellman-group14-sha1", "diffie-hellman-group1-sha1" },
				new Enum[] { SshKeyExchangeAlgorithm.Curve25519, SshKeyExchangeAlgorithm.ECDiffieHellmanNistP256, SshKeyExchangeAlgorithm.ECDiffieHellmanNistP384, SshKeyExchangeAlgorithm.ECDiffieHellmanNistP521, SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA256, SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512, SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512, SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512, SshKeyExchangeAlgorithm.DiffieHellmanOakleyGroupSHA512, SshKeyExchangeAlgorithm.DiffieHellmanGroup14SHA1, SshKeyExchangeAlgorithm.DiffieHellmanGroup1SHA1 });
		}

		/// <summary>
		/// MAC names in the order of preference.
		/// </summary>
		internal string[] GetMacAlgorithmNames(bool supportedOnly)
		{
			return Select(supportedOnly, MacAlgorithms,
				new[] { "hmac-sha2-256", "hmac-sha2-512", "hmac-sha1", "hmac-sha1-96", "hmac-md5", "hmac-md5-96" },
				new Enum[] { SshMacAlgorithm.SHA256, SshMacAlgorithm.SHA512, SshMacAlgorithm.SHA1, SshMacAlgorithm.SHA1, SshMacAlgorithm.MD5, SshMacAlgorithm.MD5 });
		}
	}
}
