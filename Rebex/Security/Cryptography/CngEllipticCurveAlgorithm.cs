using System;
using System.IO;
using System.Security.Cryptography;

using Rebex.IO;
using Rebex.Security;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Represents the elliptic curve algorithm using CNG primitives.
	/// </summary>
	internal class CngEllipticCurveAlgorithm : AsymmetricKeyAlgorithm, IAsymmetricKeyEnrichment
	{
		/// <summary>
		/// Both KeyExchangeAlgorithm and SignatureAlgorithm report this CNG algorithm's name, so
		/// one instance can carry either usage.
		/// </summary>
		private readonly CngAlgorithm algorithm;

		/// <summary>
		/// Owned CNG key. It is null until generated or imported, and Dispose disposes and clears
		/// it.
		/// </summary>
		private CngKey key;
		/// <summary>
		/// Created lazily by GetSignatureClient and reused for every later sign and verify call on
		/// this instance.
		/// </summary>
		private ECDsaCng signatureClient;

		public CngEllipticCurveAlgorithm(string keyId, AsymmetricKeyUsage allowedUsage, CngAlgorithm algorithm, int keyBits, int plaintextExportPolicyMask)
			: base(keyId, allowedUsage, keyBits, plaintextExportPolicyMask)
		{
			this.algorithm = algorithm;
		}

		public override string KeyExchangeAlgorithm
		{
			get
			{
				this.ThrowIfDisposed();
				return this.algorithm.Algorithm;
			}
		}

		public override string SignatureAlgorithm
		{
			get
			{
				this.ThrowIfDisposed();
				return this.algorithm.Algorithm;
			}
		}

		/// <summary>
		/// Creates digital signature for given data.
		/// </summary>
		public override byte[] CreateSignature(byte[] data)
		{
			this.ThrowIfDisposed();
			// This runs before the client is built, so a public-only key fails here rather than
			// inside CNG.
			this.EnsurePrivate();

			ECDsaCng signatureClient = this.GetSignatureClient();
			return signatureClient.SignData(data);
		}

		/// <summary>
		/// Verifies digital signature.
		/// </summary>
		public override bool Verify(byte[] data, byte[] signature)
		{
			this.ThrowIfDisposed();
			this.EnsurePublic();

			ECDsaCng signatureClient = this.GetSignatureClient();
			return signatureClient.VerifyData(data, signature);
		}

		/// <summary>
		/// Creates key materials deriver to derive an authenticated key using this key and a given
		/// other public key.
		/// </summary>
		public KeyMaterialDeriver CreateKeyMaterialDeriver(byte[] otherPublicKey)
		{
			this.ThrowIfDisposed();
			this.EnsurePrivate();

			// Only a key-agreement instance may derive, even though generated CNG keys allow both
			// usages.
			if (this.AllowedUsage != AsymmetricKeyUsage.KeyAgreement)
				throw new NotSupportedException("This algorithm does not support key exchange.");

			// Create the Diffie Helman client
			var dh = new ECDiffieHellmanCng(this.key);

			// Take ownership of the peer public key away from foreing object and detach it from the object.
			CngKey otherPublicKeyCopy;
			// A throwaway instance parses the peer key with the same algorithm and settings. Its
			// key is detached before Dispose so the handle survives, and the deriver then owns and
			// disposes it.
			using (var p = new CngEllipticCurveAlgorithm(this.KeyId, this.AllowedUsage, this.algorithm, this.KeySizeValue, this.PlaintextExportPolicyMask))
			{
				p.LoadPublicKey(otherPublicKey);
				otherPublicKeyCopy = p.key;
				p.key = null;
			}

			return new CngKeyMaterialDeriver(dh, otherPublicKeyCopy);
		}

		/// <summary>
		/// Imports the private key from a given buffer.
		/// </summary>
		protected override void ImportPrivateKey(byte[] privateKey, AsymmetricKeyUsage usage)
		{
			// Very likely Pkcs8 blob that needs to be unwrapped and repacked.
			byte[] blob = RepackToCngBlob(privateKey);

			// Import into CNG key
			this.key = CngKey.Import(blob, CngKeyBlobFormat.Pkcs8PrivateBlob);
		}

		/// <summary>
		/// Imports the public key from a given buffer.
		/// </summary>
		protected override void ImportPublicKey(byte[] publicKey, AsymmetricKeyUsage usage)
		{
			byte[] blob = this.DecodePublicKey(publicKey, usage);

			// Import into CNG key
			this.key = CngKey.Import(blob, CngKeyBlobFormat.EccPublicBlob);
		}

		/// <summary>
		/// Exports the private component of the key.
		/// </summary>
		protected override byte[] ExportPrivateKey()
		{
			this.EnsurePrivate();

			// When a cached encrypted key is present, it is returned as is and the key is not
			// exported from CNG again.
			if (this.CachedEncryptedPrivateKey != null)
			{
				return this.CachedEncryptedPrivateKey;
			}

			// Cng exports keys into its PKCS #8 blob. This has to be repacked.
			byte[] pkcs8Blob = this.key.Export(CngKeyBlobFormat.Pkcs8PrivateBlob);
			return RepackToKeyInfo(pkcs8Blob);
		}

		/// <summary>
		/// Exports the public component of the key.
		/// </summary>
		protected override byte[] ExportPublicKey()
		{
			this.EnsurePublic();

			byte[] publicKeyBlob = this.key.Export(CngKeyBlobFormat.EccPublicBlob);

			return this.RepackToSubjectPublicKeyInfo(publicKeyBlob);
		}

		/// <summary>
		/// Repacks Pkcs8 blob into pkcs8 encoded via ECPrivateKey.
		/// </summary>
		private static byte[] RepackToKeyInfo(byte[] pkcs8)
		{
			var pki = new PrivateKeyInfo();
			using (var ms = new MemoryStream(pkcs8, false))
			{
				// The password is null because the PKCS #8 blob exported from CNG is unencrypted.
				pki.Load(ms, null);
			}

			return pki.Encode();
		}

		/// <summary>
		/// Repacks ECPrivateKey into PKCS #8 structure.
		/// </summary>
		private static byte[] RepackToCngBlob(byte[] pkcs8)
		{
			// Parse the PKCS8-Blob:
			var keyStructure = new PrivateKeyInfoNode();
			BerDecoder.Decode(keyStructure, pkcs8);

			if (keyStructure.Algorithm == null)
				throw new NotSupportedException("Unsupported key format.");

			// Set when the algorithm identifier holds a signature OID instead of a curve OID.
			bool isShortName = false;

			ObjectIdentifier curveName = keyStructure.Algorithm.Oid;
			string keyAlg;
			// The first three cases are curve OIDs, each mapped to its matching signature OID. The
			// last three arrive as that signature OID and are mapped back to the curve. Any other
			// OID throws.
			switch (curveName.Value)
			{
				case "1.2.840.10045.3.1.7":
					keyAlg = "1.2.840.10045.4.3.2";
					break;

				case "1.3.132.0.34":
					keyAlg = "1.2.840.10045.4.3.3";
					break;

				case "1.3.132.0.35":
					keyAlg = "1.2.840.10045.4.3.4";
					break;

				case "1.2.840.10045.4.3.2":
					isShortName = true;
					curveName = (ObjectIdentifier)"1.2.840.10045.3.1.7";
					keyAlg = "1.2.840.10045.4.3.2";
					break;

				case "1.2.840.10045.4.3.3":
					isShortName = true;
					curveName = (ObjectIdentifier)"1.3.132.0.34";
					keyAlg = "1.2.840.10045.4.3.3";
					break;

				case "1.2.840.10045.4.3.4":
					isShortName = true;
					curveName = (ObjectIdentifier)"1.3.132.0.35";
					keyAlg = "1.2.840.10045.4.3.4";
					break;
				default:
					throw new NotSupportedException("Unsupported curve.");
			}

			// Cng decodes the curves as with short name algIds if they are given so, otherwise
			// it forces the long names for the curves.
			if (isShortName)
			{
				// The inner private key is re-encoded carrying the curve OID, so CNG reads the
				// curve from it.
				keyStructure = new PrivateKeyInfoNode(keyStructure.Version, keyStructure.PrivateKey, curveName);
				pkcs8 = DerEncoder.Encode(keyStructure);
			}

			// The outer wrapper takes the signature OID as the algorithm and the curve as its
			// parameters.
			var packed = new PrivateKeyInfo((ObjectIdentifier)keyAlg, curveName, pkcs8);

			// Caps the repacked blob at 16384 bytes.
			using (var ms = new BoundedMemoryStream(16384))
			{
				packed.Save(ms, null, PrivateKeyFormat.RawPkcs8);
				return ms.ToBytes();
			}
		}

		/// <summary>
		/// Releases all managed or unmanaged resources of this object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.signatureClient != null)
				{
					this.signatureClient.Dispose();
					this.signatureClient = null;
				}

				if (this.key != null)
				{
					this.key.Dispose();
					this.key = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Generates new key.
		/// </summary>
		protected override void GenerateKey()
		{
			// Plaintext export is enabled so ExportPrivateKey can later export the key as a PKCS
			// #8 blob.
			this.key = CngKey.Create(this.algorithm, keyName: null, creationParameters: CreateKeyCreationParameters(exportable: true));
		}

		private static CngKeyCreationParameters CreateKeyCreationParameters(bool exportable)
		{
			var p = new CngKeyCreationParameters();
			// The CNG key grants both usages. The single-usage rule is enforced only by the
			// AllowedUsage checks in this class.
			p.KeyUsage = CngKeyUsages.Signing | CngKeyUsages.KeyAgreement;

			if (exportable)
				p.ExportPolicy = CngExportPolicies.AllowExport | CngExportPolicies.AllowPlaintextExport;

			return p;
		}

		/// <summary>
		/// Gets instance of the ECDSA signature client.
		/// </summary>
		private ECDsaCng GetSignatureClient()
		{
			if (this.signatureClient == null)
			{
				// Verify also goes through here, so a key-agreement instance throws
				// NotSupportedException rather than returning false.
				if (this.AllowedUsage != AsymmetricKeyUsage.Signing)
					throw new NotSupportedException("This algorithm does not support signatures.");

				this.signatureClient = new ECDsaCng(this.key);
			}

			return this.signatureClient;
		}
	}
}
