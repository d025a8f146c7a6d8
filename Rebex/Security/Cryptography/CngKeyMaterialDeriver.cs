using System;
using System.Security;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Represents a key deriver for the elliptic curve algorithm.
	/// </summary>
	internal class CngKeyMaterialDeriver : KeyMaterialDeriver
	{
		/// <summary>
		/// Both objects are owned by this deriver and disposed together with it.
		/// </summary>
		private readonly ECDiffieHellmanCng dh;
		private readonly CngKey otherPublicKey;

        public CngKeyMaterialDeriver(ECDiffieHellmanCng dh, CngKey otherPublicKey)
        {
            if (dh == null)
                throw new ArgumentNullException("dh");
            if (otherPublicKey == null)
                throw new ArgumentNullException("otherPublicKey");

            this.dh = dh;
            this.otherPublicKey = otherPublicKey;
        }

		/// <summary>
		/// Derives key material.
		/// </summary>
		public override byte[] DeriveKeyMaterial(KeyDerivationOptions options)
		{
			// Set the parameters
			dh.HashAlgorithm = new CngAlgorithm(options.HashAlgorithm.ToString());
			dh.HmacKey = options.HmacKey;

			// Settings persist on dh between calls. Null or an unrecognised name keeps whatever
			// function was set before.
			if(options.KeyDerivationFunction != null)
			{
				switch (options.KeyDerivationFunction)
				{
					case "HASH":
						dh.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction.Hash;
						break;
					case "HMAC":
						dh.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction.Hmac;
						break;
					case "TLS_PRF":
						dh.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction.Tls;
						break;
				}
			}
			// These are assigned even when null, which clears values left from a previous
			// derivation.
			dh.Label = options.Label;
			dh.SecretAppend = options.SecretAppend;
			dh.SecretPrepend = options.SecretPrepend;

			return dh.DeriveKeyMaterial(this.otherPublicKey);
		}

		/// <summary>
		/// Releases resources held by the deriver.
		/// </summary>
		/// <param name="disposing">If true, the method was called by user.</param>
		internal override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				this.dh.Dispose();
				this.otherPublicKey.Dispose();
			}
		}
	}
}
