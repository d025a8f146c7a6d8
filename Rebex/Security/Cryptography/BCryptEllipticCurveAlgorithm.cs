/*
 * Wraps Windows BCrypt elliptic-curve keys for ECDSA signing and ECDH key agreement, where each
 * instance is given one BCrypt algorithm id and looks up its paired id on the same curve in static
 * tables. Key material arrives through ImportPrivateKey, ImportPublicKey or GenerateKey, each of
 * which stores a native handle and then registers a fallback factory. An operation of the other
 * kind than the instance holds (signing on an ECDH instance, key agreement on an ECDSA one) is
 * delegated to a twin instance of the paired algorithm, which receives a copy of the key and
 * points its own fallback back at the original. Signing and verifying hash the data first,
 * choosing SHA-256, SHA-384 or SHA-512 by curve.
 */
using System;
using System.Collections.Generic;

using System.Security;

using Rebex.IO;
using Rebex.Security;
using Rebex.Utils;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Represents the elliptic curve algorithm using BCrypt primitives.
	/// </summary>
	[SecuritySafeCritical]
	internal class BCryptEllipticCurveAlgorithm : AsymmetricKeyAlgorithm, IAsymmetricKeyEnrichment
	{
		public const int DefaultKeySize = 8;

		/// <summary>
		/// Status from VerifySignature that Verify reports as a false result instead of passing it
		/// to CheckStatus.
		/// </summary>
		private const uint InvalidSignatureStatus = 0xC000A000;

		/// <summary>
		/// Factory for the twin instance of the paired algorithm; set by InitializeFallback after a
		/// key is loaded, or by the private constructor to return the creating instance.
		/// </summary>
		private Func<BCryptEllipticCurveAlgorithm> fallback;

		private BCryptAlgorithmIdentifiers signatureAlgorithm;
		private BCryptAlgorithmIdentifiers keyExchangeAlgorithm;
		/// <summary>
		/// Native key handle, filled by import or generation and disposed in Dispose, so code that
		/// hands it elsewhere must null this field first.
		/// </summary>
		private CngNative.KeyHandle key;
		/// <summary>
		/// Maps each ECDSA id to the hash applied to data before signing or verifying.
		/// </summary>
		private static Dictionary<BCryptAlgorithmIdentifiers, HashingAlgorithmId> signatureAlgorithms;
		/// <summary>
		/// Maps each ECDSA id to the ECDH id on the same curve; the reverse table holds the same
		/// pairs swapped.
		/// </summary>
		private static Dictionary<BCryptAlgorithmIdentifiers, BCryptAlgorithmIdentifiers> keySignatureLookup;
		private static Dictionary<BCryptAlgorithmIdentifiers, BCryptAlgorithmIdentifiers> keySignatureLookupReverse;

		/// <summary>
		/// True when the constructor got an ECDH id; such instances delegate CreateSignature and
		/// Verify to the fallback.
		/// </summary>
		private readonly bool windowsKeyAlgorithmProvided;
		/// <summary>
		/// True when the constructor got an ECDSA id; such instances delegate
		/// CreateKeyMaterialDeriver to the fallback.
		/// </summary>
		private readonly bool windowsSignatureAlgorithmProvided;

		static BCryptEllipticCurveAlgorithm()
		{
			// FillCurveLookup must run before FillLookupReverse, which iterates keySignatureLookup
			// and would fail on a null table.
			FillCurveLookup();
			FillLookupReverse();
			FillSignatureAlgorithms();
		}

		/// <summary>
		/// Creates new instance of the elliptic curve algorithm.
		/// </summary>
		public BCryptEllipticCurveAlgorithm(string keyId, AsymmetricKeyUsage allowedUsage, BCryptAlgorithmIdentifiers algId, int keyBits, int plaintextExportPolicyMask)
			: base(keyId, allowedUsage, keyBits, plaintextExportPolicyMask)
		{
			// Example: ECDHP256Algorithm is a value in keySignatureLookup, so it is a key of the
			// reverse table and sets the first flag, while ECDsaP256Algorithm sets the second; no
			// id is in both tables, so exactly one flag is true for an accepted id.
			this.windowsKeyAlgorithmProvided = keySignatureLookupReverse.ContainsKey(algId);
			this.windowsSignatureAlgorithmProvided = keySignatureLookup.ContainsKey(algId);

			// Any id outside the six paired curve ids is rejected here.
			if (!this.windowsKeyAlgorithmProvided && !this.windowsSignatureAlgorithmProvided)
				throw new ArgumentException("alg");

			this.SetAlgorithm(algId);
		}

		/// <summary>
		/// Used only for fallback twins: the public constructor runs first, then fallback is preset
		/// to return the creator, so InitializeFallback on the twin returns early and no third
		/// instance is made.
		/// </summary>
		private BCryptEllipticCurveAlgorithm(string keyId, AsymmetricKeyUsage allowedUsage, BCryptAlgorithmIdentifiers algId, int keyBits, int plaintextExportPolicyMask, Func<BCryptEllipticCurveAlgorithm> fallback)
			: this(keyId, allowedUsage, algId, keyBits, plaintextExportPolicyMask)
		{
			this.fallback = fallback;
		}

		private static void FillLookupReverse()
		{
			keySignatureLookupReverse = new Dictionary<BCryptAlgorithmIdentifiers, BCryptAlgorithmIdentifiers>();
			foreach (var item in keySignatureLookup)
				keySignatureLookupReverse.Add(item.Value, item.Key);
		}

		private static void FillCurveLookup()
		{
			keySignatureLookup = new Dictionary<BCryptAlgorithmIdentifiers, BCryptAlgorithmIdentifiers>();
			keySignatureLookup.Add(BCryptAlgorithmIdentifiers.ECDsaP256Algorithm, BCryptAlgorithmIdentifiers.ECDHP256Algorithm);
			keySignatureLookup.Add(BCryptAlgorithmIdentifiers.ECDsaP384Algorithm, BCryptAlgorithmIdentifiers.ECDHP384Algorithm);
			keySignatureLookup.Add(BCryptAlgorithmIdentifiers.ECDsaP521Algorithm, BCryptAlgorithmIdentifiers.ECDHP521Algorithm);
		}

		private static void FillSignatureAlgorithms()
		{
			signatureAlgorithms = new Dictionary<BCryptAlgorithmIdentifiers, HashingAlgorithmId>();
			signatureAlgorithms.Add(BCryptAlgorithmIdentifiers.ECDsaP256Algorithm, HashingAlgorithmId.SHA256);
			signatureAlgorithms.Add(BCryptAlgorithmIdentifiers.ECDsaP384Algorithm, HashingAlgorithmId.SHA384);
			signatureAlgorithms.Add(BCryptAlgorithmIdentifiers.ECDsaP521Algorithm, HashingAlgorithmId.SHA512);
		}

		/// <inheritdoc/>
		public override string SignatureAlgorithm
		{
			get { this.ThrowIfDisposed(); return this.signatureAlgorithm.Name; }
		}

		/// <inheritdoc/>
		public override string KeyExchangeAlgorithm
		{
			get { this.ThrowIfDisposed(); return this.keyExchangeAlgorithm.Name; }
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		protected override void ImportPrivateKey(byte[] privateKey, AsymmetricKeyUsage usage)
		{
			// BCRYPT Key Blob
			byte[] keyBlob = this.DecodePrivateKey(privateKey, usage);

			CngNative.KeyHandle importKey = new CngNative.KeyHandle();
			// The provider is opened for the id chosen by AllowedUsage, which need not be the id
			// passed to the constructor, and is released after import while the imported handle
			// stays in this.key.
			using (var provider = new CngAlgorithmProvider(new System.Security.Cryptography.CngAlgorithm(this.AlgorithmToUse().Name)))
			{
				uint result = CngNative.ImportKeyPair(
					(CngNative.AlgorithmHandle)provider,
					importKey,
					"ECCPRIVATEBLOB",
					out this.key,
					keyBlob,
					keyBlob.Length,
					0);

				CngNative.CheckStatus(result);
			}

			// The twin later receives this key through CopyPrivateKeyTo, when the fallback is
			// first requested.
			this.InitializeFallback(new Action<BCryptEllipticCurveAlgorithm>(this.CopyPrivateKeyTo));
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		protected override void ImportPublicKey(byte[] publicKey, AsymmetricKeyUsage usage)
		{
			// BCRYPT Key Blob
			byte[] keyBlob = this.DecodePublicKey(publicKey, usage);

			CngNative.KeyHandle importKey = new CngNative.KeyHandle();
			using (var provider = new CngAlgorithmProvider(new System.Security.Cryptography.CngAlgorithm(this.AlgorithmToUse().Name)))
			{
				uint result = CngNative.ImportKeyPair(
					(CngNative.AlgorithmHandle)provider,
					importKey,
					"ECCPUBLICBLOB",
					out this.key,
					keyBlob,
					keyBlob.Length,
					0);

				CngNative.CheckStatus(result);
			}

			this.InitializeFallback(new Action<BCryptEllipticCurveAlgorithm>(this.CopyPublicKeyTo));
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		public override byte[] CreateSignature(byte[] data)
		{
			this.ThrowIfDisposed();

			// An ECDH instance does not sign itself; the twin, holding the same key under the
			// ECDSA id, does the work.
			if (this.windowsKeyAlgorithmProvided)
				return this.fallback().CreateSignature(data);

			this.EnsurePrivate();

			// Calculate the hash value
			byte[] hash = this.ProducePreTransformationHash(data);

			// The first SignHash call passes a null buffer only to learn the signature length; the
			// second fills an array of that size.
			int length;
			uint result = CngNative.SignHash(
				this.key,
				IntPtr.Zero,
				hash,
				hash.Length,
				null,
				0,
				out length,
				0);

			CngNative.CheckStatus(result);

			// Sign it
			byte[] signature = new byte[length];
			result = CngNative.SignHash(
				this.key,
				IntPtr.Zero,
				hash,
				hash.Length,
				signature,
				signature.Length,
				out length,
				0);

			CngNative.CheckStatus(result);

			return signature;
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		public override bool Verify(byte[] data, byte[] signature)
		{
			this.ThrowIfDisposed();

			if (this.windowsKeyAlgorithmProvided)
				return this.fallback().Verify(data, signature);

			this.EnsurePublic();

			// Calculate the hash value
			byte[] hash = this.ProducePreTransformationHash(data);

			// signature should have the same length as key
			uint result = CngNative.VerifySignature(
				this.key,
				IntPtr.Zero,
				hash,
				hash.Length,
				signature,
				signature.Length,
				0);

			// A mismatch yields false; any other failing status goes to CheckStatus, and success
			// returns true.
			if (result == InvalidSignatureStatus)
				return false;

			CngNative.CheckStatus(result);

			return true;
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		public KeyMaterialDeriver CreateKeyMaterialDeriver(byte[] otherPublicKey)
		{
			this.ThrowIfDisposed();

			// An ECDSA instance delegates agreement to its ECDH twin, so the null check below runs
			// only in the instance that does the work.
			if (this.windowsSignatureAlgorithmProvided)
				return this.fallback().CreateKeyMaterialDeriver(otherPublicKey);

			if (otherPublicKey == null)
				throw new ArgumentNullException("otherPublicKey");

			this.EnsurePrivate();

			CngNative.KeyHandle otherPublicKeyHandle;
			// A temporary instance under the ECDH id parses the peer key into a native handle; its
			// key field is nulled before disposal so the using block does not dispose the handle
			// given to the deriver.
			using (var p = new BCryptEllipticCurveAlgorithm(this.KeyId, this.AllowedUsage, this.keyExchangeAlgorithm, this.KeySizeValue, this.PlaintextExportPolicyMask))
			{
				p.LoadPublicKey(otherPublicKey);
				otherPublicKeyHandle = p.key;
				p.key = null;
			}

			return new Rebex.Security.CngKeyMaterialDeriver(this.key, otherPublicKeyHandle);
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		protected override byte[] ExportPrivateKey()
		{
			// Raw ECCPRIVATEBLOB from BCrypt, which PackToPkcs8 packs into the exported form.
			byte[] blob = this.ExportPrivateKeyBlob();
			return PackToPkcs8(blob);
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		protected override byte[] ExportPublicKey()
		{
			this.EnsurePublic();

			uint blobLength;

			// Same size-then-fill pattern as CreateSignature: the call with a null buffer only
			// reports blobLength.
			uint result = CngNative.ExportKey(
				this.key,
				new CngNative.KeyHandle(),
				"ECCPUBLICBLOB",
				null,
				0,
				out blobLength,
				0);

			CngNative.CheckStatus(result);

			byte[] blob = new byte[blobLength];
			result = CngNative.ExportKey(
				this.key,
				new CngNative.KeyHandle(),
				"ECCPUBLICBLOB",
				blob,
				blobLength,
				out blobLength,
				0);

			CngNative.CheckStatus(result);
			// The BCrypt public blob is converted by RepackToSubjectPublicKeyInfo before being
			// returned.
			return this.RepackToSubjectPublicKeyInfo(blob);
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The null check matters because CreateKeyMaterialDeriver detaches the handle from
				// temporary instances before they are disposed.
				if (this.key != null)
				{
					this.key.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <inheritdoc/>
		[SecuritySafeCritical]
		protected override void GenerateKey()
		{
			using (var p = new CngAlgorithmProvider(new System.Security.Cryptography.CngAlgorithm(this.AlgorithmToUse().Name)))
			{
				// KeySize is passed as the bit length; under BCrypt the key pair cannot be used
				// until FinalizeKeyPair has run.
				uint result = CngNative.GenerateKeyPair(
					(CngNative.AlgorithmHandle)p,
					out this.key,
					KeySize,
					0);

				CngNative.CheckStatus(result);

				result = CngNative.FinalizeKeyPair(this.key, 0);

				CngNative.CheckStatus(result);
			}

			// A generated key has a private part, so the twin is loaded with the private key.
			this.InitializeFallback(new Action<BCryptEllipticCurveAlgorithm>(this.CopyGeneratedKeyTo));
		}

		#region Private methods

		private byte[] ExportPrivateKeyBlob()
		{
			this.EnsurePrivate();

			uint blobLength;

			uint result = CngNative.ExportKey(
				this.key,
				new CngNative.KeyHandle(),
				"ECCPRIVATEBLOB",
				null,
				0,
				out blobLength,
				0);

			CngNative.CheckStatus(result);

			byte[] blob = new byte[blobLength];
			result = CngNative.ExportKey(
				this.key,
				new CngNative.KeyHandle(),
				"ECCPRIVATEBLOB",
				blob,
				blobLength,
				out blobLength,
				0);

			CngNative.CheckStatus(result);
			return blob;
		}

		private byte[] ProducePreTransformationHash(byte[] data)
		{
			// signatureAlgorithm is always one of the three ECDSA ids after SetAlgorithm, so the
			// lookup finds an entry; for example a P-521 instance hashes with SHA-512.
			var hashingAlgorithmId = signatureAlgorithms[this.signatureAlgorithm];
			return HashingAlgorithm.ComputeHash(hashingAlgorithmId, data);
		}

		/// <summary>
		/// Fills both id fields from the one given: an ECDH id is stored as keyExchangeAlgorithm
		/// and its ECDSA pair found in the reverse table, an ECDSA id the other way round; e.g.
		/// ECDHP384Algorithm yields signatureAlgorithm ECDsaP384Algorithm.
		/// </summary>
		private void SetAlgorithm(BCryptAlgorithmIdentifiers algorithmId)
		{
			if (this.windowsKeyAlgorithmProvided)
			{
				this.keyExchangeAlgorithm = algorithmId;
				this.signatureAlgorithm = keySignatureLookupReverse[this.keyExchangeAlgorithm];
			}
			else
			{
				this.signatureAlgorithm = algorithmId;
				this.keyExchangeAlgorithm = keySignatureLookup[algorithmId];
			}
		}

		/// <summary>
		/// Picks the id the native provider is opened with: the ECDH id only for KeyAgreement
		/// usage, otherwise the ECDSA id.
		/// </summary>
		private BCryptAlgorithmIdentifiers AlgorithmToUse()
		{
			if (this.AllowedUsage == AsymmetricKeyUsage.KeyAgreement)
				return this.keyExchangeAlgorithm;

			return this.signatureAlgorithm;
		}

		/// <summary>
		/// The complement of AlgorithmToUse, naming the twin's algorithm in GetFallbackFactory.
		/// </summary>
		private BCryptAlgorithmIdentifiers OtherAlgorithm()
		{
			if (this.AllowedUsage == AsymmetricKeyUsage.KeyAgreement)
				return this.signatureAlgorithm;

			return this.keyExchangeAlgorithm;
		}

		/// <summary>
		/// Every usage other than Signing maps to Signing, and Signing maps to KeyAgreement; for
		/// Signing and KeyAgreement this makes the twin's AlgorithmToUse equal the id it was built
		/// with.
		/// </summary>
		private AsymmetricKeyUsage InverseUsage()
		{
			if (this.AllowedUsage != AsymmetricKeyUsage.Signing)
				return AsymmetricKeyUsage.Signing;

			return AsymmetricKeyUsage.KeyAgreement;
		}

		private void InitializeFallback(Action<BCryptEllipticCurveAlgorithm> lambda)
		{
			// Only the first loaded key sets the factory; a twin built by the private constructor
			// already has one and stops here.
			if (this.fallback != null)
				return;

			this.fallback = this.GetFallbackFactory(lambda);
		}

		private Func<BCryptEllipticCurveAlgorithm> GetFallbackFactory(Action<BCryptEllipticCurveAlgorithm> lambda)
		{
			// The factory is wrapped in ThreadingHelper.Lazy; inside, the twin is built, pointed
			// back at this instance, and only then given the key through lambda.
			return ThreadingHelper.Lazy<BCryptEllipticCurveAlgorithm>(() =>
			{
				// use the other curve name to create the fallback
				BCryptAlgorithmIdentifiers fallbackAlg = this.OtherAlgorithm();

				// The twin's keyId is the algorithm name, and its fallback is () => this, so a
				// delegation from the twin returns to this instance.
				var fallback = new BCryptEllipticCurveAlgorithm(fallbackAlg.Name, this.InverseUsage(), fallbackAlg, this.KeySize, this.PlaintextExportPolicyMask, () => this);

				// delay the import of the key
				lambda(fallback);

				return fallback;
			});
		}

		private void CopyPrivateKeyTo(BCryptEllipticCurveAlgorithm target)
		{
			// Copies go through export and re-import, with the usage inverted to match the twin.
			target.LoadPrivateKey(this.GetPrivateKey(), this.InverseUsage());
		}

		private void CopyPublicKeyTo(BCryptEllipticCurveAlgorithm target)
		{
			target.LoadPublicKey(this.GetPublicKey(), this.InverseUsage());
		}

		private void CopyGeneratedKeyTo(BCryptEllipticCurveAlgorithm target)
		{
			target.LoadPrivateKey(this.GetPrivateKey(), this.InverseUsage());
		}
		#endregion
	}
}
