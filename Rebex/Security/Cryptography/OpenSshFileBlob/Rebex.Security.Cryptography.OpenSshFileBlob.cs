/*
 * Four classes convert one SSH key type each (ECDSA, DSA, Ed25519, RSA) between SSH-encoded key
 * fields and the PKCS#8-style private key objects used elsewhere. ReadPrivateKey consumes the
 * type-specific fields from an SshDataBuffer in a fixed order and returns a PrivateKeyInfoNode.
 * WriteKey goes the other way, building a public blob and a private blob and returning them
 * together in an OpenSshKeyBlobPair. Each reader takes its fields in the order its writer emits
 * the private blob. Only the ECDSA reader uses the curveName argument.
 */
using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.OpenSshFileBlob
{
	internal class EcdsaKeyBlob : IOpenSshKeyBlobType
	{
		public EcdsaKeyBlob()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode ReadPrivateKey(Rebex.IO.SshDataBuffer reader, string curveName)
		{
			// The leading string, which WriteKey fills with the curve name, is read only to
			// advance the buffer; the curve actually used comes from the curveName argument.
			reader.ReadString();
			byte[] publicKey = reader.ReadBinaryString();
			byte[] privateKey = reader.ReadBinaryString();
			// The raw private scalar and public point are rebuilt into an EC private key
			// structure, DER-encoded, and wrapped together with the curve OID.
			ObjectIdentifier curveOid = SR.GetCurveOid(curveName);
			Rebex.Security.Cryptography.Pkcs.EcPrivateKey privateKeyInfo = new Rebex.Security.Cryptography.Pkcs.EcPrivateKey(privateKey, publicKey, curveOid);
			byte[] keyValue = Rebex.Security.Cryptography.Pkcs.DerEncoder.Encode(privateKeyInfo);
			return OpenSshPkcs8Key.Create(keyValue, curveOid);
		}

		public OpenSshKeyBlobPair WriteKey(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			byte[] publicKey = keyInfo.GetPublicKey().GetPublicKey();

			Rebex.IO.SshDataBuffer privateBlob = new Rebex.IO.SshDataBuffer();
			// The curve name is derived from the key's algorithm and written into both blobs, so
			// the reader can skip its copy and use the caller's name.
			string curveName = SR.GetCurveName(keyInfo.KeyAlgorithm);
			privateBlob.WriteString(curveName);
			privateBlob.WriteString(publicKey);
			byte[] privateKey = keyInfo.GetPrivateKey();
			Rebex.Security.Cryptography.Pkcs.EcPrivateKey ecKey = new Rebex.Security.Cryptography.Pkcs.EcPrivateKey();
			// GetPrivateKey yields the encoded EC private key, so it is decoded here to get at the
			// bare private value, which is then written as an mpint.
			Rebex.Security.Cryptography.Pkcs.BerDecoder.Decode(ecKey, privateKey);
			privateBlob.WriteMpint(ecKey.PrivateKey.Contents);
			// The public blob holds the SSH algorithm name, then the curve name, then the public
			// point.
			Rebex.IO.SshDataBuffer publicBlob = new Rebex.IO.SshDataBuffer();
			publicBlob.WriteString(keyInfo.SshAlgorithmName);
			publicBlob.WriteString(curveName);
			publicBlob.WriteString(publicKey);
			return new OpenSshKeyBlobPair(publicBlob.ToArray(), privateBlob.ToArray());
		}
	}
	internal class DsaKeyBlob : IOpenSshKeyBlobType
	{
		public DsaKeyBlob()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode ReadPrivateKey(Rebex.IO.SshDataBuffer reader, string curveName)
		{
			// Fields are read as p, q, g, y, x, the same order WriteKey uses for the private blob.
			DSAParameters parameters = default(DSAParameters);
			parameters.P = reader.ReadBinaryString();
			parameters.Q = reader.ReadBinaryString();
			parameters.G = reader.ReadBinaryString();
			parameters.Y = reader.ReadBinaryString();
			parameters.X = reader.ReadBinaryString();
			Rebex.Security.Cryptography.Pkcs.DsaPrivateKey dsaKey = new Rebex.Security.Cryptography.Pkcs.DsaPrivateKey(parameters);
			// Unlike the other readers, this one fills a PrivateKeyInfoNode directly from the DSA
			// key's private key and algorithm instead of calling OpenSshPkcs8Key.Create.
			Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode result = new Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode();
			result.PrivateKey = dsaKey.GetPrivateKey();
			result.Algorithm = dsaKey.GetAlgorithm();
			return result;
		}

		public OpenSshKeyBlobPair WriteKey(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			DSAParameters parameters = keyInfo.GetDSAParameters();
			Rebex.IO.SshDataBuffer privateBlob = new Rebex.IO.SshDataBuffer();
			privateBlob.WriteMpint(parameters.P);
			privateBlob.WriteMpint(parameters.Q);
			privateBlob.WriteMpint(parameters.G);
			privateBlob.WriteMpint(parameters.Y);
			privateBlob.WriteMpint(parameters.X);
			Rebex.IO.SshDataBuffer publicBlob = new Rebex.IO.SshDataBuffer();
			// After a leading string, the public blob repeats p, q, g and y; the private value x
			// appears only in the private blob.
			publicBlob.WriteString("");
			publicBlob.WriteMpint(parameters.P);
			publicBlob.WriteMpint(parameters.Q);
			publicBlob.WriteMpint(parameters.G);
			publicBlob.WriteMpint(parameters.Y);
			return new OpenSshKeyBlobPair(publicBlob.ToArray(), privateBlob.ToArray());
		}
	}
	internal class Ed25519KeyBlob : IOpenSshKeyBlobType
	{
		/// <summary>
		/// Both lengths are enforced when reading: 32 bytes for the public key and 64 for the
		/// private value.
		/// </summary>
		public const int PublicKeyLength = 32;

		public const int PrivateKeyLength = 64;

		public Ed25519KeyBlob()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode ReadPrivateKey(Rebex.IO.SshDataBuffer reader, string curveName)
		{
			byte[] publicKey = reader.ReadBinaryString();
			// A wrong public key length throws ArgumentException before the private value is read,
			// leaving the buffer partly consumed.
			if (publicKey.Length != PublicKeyLength)
			{
				throw new ArgumentException();
			}
			byte[] privateKey = reader.ReadBinaryString();
			if (privateKey.Length != PrivateKeyLength)
			{
				throw new ArgumentException();
			}
            else
            {
                ObjectIdentifier ed25519Oid = new ObjectIdentifier("1.3.6.1.4.1.11591.15.1");
                // The 64-byte private value is passed on unchanged; the public key read above
                // serves only for the length check.
                return OpenSshPkcs8Key.Create(privateKey, ed25519Oid);
            }
                
		}

		public OpenSshKeyBlobPair WriteKey(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			byte[] publicKey = keyInfo.GetPublicKey().GetPublicKey();
			Rebex.IO.SshDataBuffer privateBlob = new Rebex.IO.SshDataBuffer();
			// The public key comes first and the private value second, matching the order
			// ReadPrivateKey expects.
			privateBlob.WriteString(publicKey);
			privateBlob.WriteString(keyInfo.GetPrivateKey());
			Rebex.IO.SshDataBuffer publicBlob = new Rebex.IO.SshDataBuffer();
			publicBlob.WriteString("ssh-ed25519");
			publicBlob.WriteString(publicKey);
			return new OpenSshKeyBlobPair(publicBlob.ToArray(), privateBlob.ToArray());
		}
	}
	/// <summary>
	/// Carries the two blobs produced by WriteKey; the fields are public and can be reassigned.
	/// </summary>
	internal struct OpenSshKeyBlobPair
	{
		public byte[] PublicBlob;

		public byte[] PrivateBlob;

		public OpenSshKeyBlobPair(byte[] publicBlob, byte[] privateBlob)
		{
			this.PublicBlob = publicBlob;
			this.PrivateBlob = privateBlob;
		}
	}
	internal class RsaKeyBlob : IOpenSshKeyBlobType
	{
		public RsaKeyBlob()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode ReadPrivateKey(Rebex.IO.SshDataBuffer reader, string curveName)
		{
			// The order is modulus, exponent, d, inverseQ, p, q, the same as in WriteKey; changing
			// either side alone would put values into the wrong RSA parameters.
			byte[] modulus = reader.ReadMpint();
			byte[] exponent = reader.ReadMpint();
			byte[] d = reader.ReadMpint();
			byte[] inverseQ = reader.ReadMpint();
			byte[] p = reader.ReadMpint();
			byte[] q = reader.ReadMpint();
			RSAParameters parameters = new RSAParameters()
			{
				Modulus = modulus,
				Exponent = exponent,
				D = d,
				InverseQ = inverseQ,
				P = p,
				Q = q
			};
			Rebex.Security.Cryptography.Pkcs.RsaPrivateKey rsaKey = new Rebex.Security.Cryptography.Pkcs.RsaPrivateKey(parameters);
			// The RSA key is DER-encoded and wrapped under a fixed algorithm OID.
			byte[] keyValue = Rebex.Security.Cryptography.Pkcs.DerEncoder.Encode(rsaKey);
			return OpenSshPkcs8Key.Create(keyValue, new ObjectIdentifier("1.2.840.113549.1.1.1"));
		}

		public OpenSshKeyBlobPair WriteKey(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			RSAParameters rsaParameters = keyInfo.GetRSAParameters();
			Rebex.IO.SshDataBuffer privateBlob = new Rebex.IO.SshDataBuffer();
			privateBlob.WriteMpint(rsaParameters.Modulus);
			privateBlob.WriteMpint(rsaParameters.Exponent);
			privateBlob.WriteMpint(rsaParameters.D);
			privateBlob.WriteMpint(rsaParameters.InverseQ);
			privateBlob.WriteMpint(rsaParameters.P);
			privateBlob.WriteMpint(rsaParameters.Q);
			// The public side of the pair is the bytes returned by keyInfo's public key, not a
			// blob built with SshDataBuffer as in the other writers.
			return new OpenSshKeyBlobPair(keyInfo.GetPublicKey().GetPublicKey(), privateBlob.ToArray());
		}
	}
}
