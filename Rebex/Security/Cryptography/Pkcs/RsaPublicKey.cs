using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	// RFC 3447,  Public-Key Cryptography Standards (PKCS) #1  RSA Schemes Version 2.1
	// http://www.ietf.org/rfc/rfc3447.txt
	internal class RsaPublicKey : IAsn1Node
	{
		// RFC 3447
		//	RSAPublicKey ::= SEQUENCE {
		//    modulus               INTEGER, -- n
		//    publicExponent        INTEGER  -- e
		//  }

		private bool complete;

		private readonly INTEGER modulus = new INTEGER();
		private readonly INTEGER exponent = new INTEGER();

		public RsaPublicKey()
		{
		}

		public RsaPublicKey(RSAParameters parameters)
		{
			this.modulus = new INTEGER(parameters.Modulus, true);
			this.exponent = new INTEGER(parameters.Exponent, true);
		}

		/// <summary>
		/// Only Modulus and Exponent are filled. The private fields of the result stay null.
		/// </summary>
		public RSAParameters GetParameters()
		{
			return new RSAParameters()
			{
				Modulus = INTEGER.ToBinary(this.modulus.Contents),
				Exponent = INTEGER.ToBinary(this.exponent.Contents)
			};
		}

		#region IAsn1Serializable Members

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
				case 0: return this.modulus;
				// Only reaching the exponent marks completion, so EndLoading rejects a sequence that holds
				// the modulus alone.
				case 1: this.complete = true; return this.exponent;

				default: return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buf, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (!this.complete)
			{
				throw new CryptographicException("Invalid RsaPublicKey.");
			}
		}

		public void EncodeTo(DerEncoder writer)
		{
			// The order must match GetChild: modulus, then exponent.
			writer.WriteSequence(new IAsn1Node[] { this.modulus, this.exponent });
		}

		#endregion
	}
}
