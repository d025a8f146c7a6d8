using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	// RFC 3447,  Public-Key Cryptography Standards (PKCS) #1  RSA Schemes Version 2.1
	// http://www.ietf.org/rfc/rfc3447.txt
	internal class MJ : WW
	{
		// RFC 3447
		//	RSAPublicKey ::= SEQUENCE {
		//    modulus               INTEGER, -- n
		//    publicExponent        INTEGER  -- e
		//  }

		private bool complete;

		private readonly INTEGER modulus = new INTEGER();
		private readonly INTEGER exponent = new INTEGER();

		public MJ()
		{
		}

		public MJ(RSAParameters parameters)
		{
			this.modulus = new INTEGER(parameters.Modulus, true);
			this.exponent = new INTEGER(parameters.Exponent, true);
		}

		/// <summary>
		/// Only Modulus and Exponent are filled. The private fields of the result stay null.
		/// </summary>
		public RSAParameters PV()
		{
			return new RSAParameters()
			{
				Modulus = INTEGER.ToBinary(this.modulus.R),
				Exponent = INTEGER.ToBinary(this.exponent.R)
			};
		}

		#region IAsn1Serializable Members

		void WW.UK(Asn1Type type, bool constructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, constructed);
		}

		WW WW.GK(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
				case 0: return this.modulus;
				// Only reaching the exponent marks completion, so NK rejects a sequence that holds
				// the modulus alone.
				case 1: this.complete = true; return this.exponent;

				default: return null;
			}
		}

		void WW.LK(byte[] buf, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (!this.complete)
			{
				throw new CryptographicException("Invalid RsaPublicKey.");
			}
		}

		public void EK(PO writer)
		{
			// The order must match GK: modulus, then exponent.
			writer.U(new WW[] { this.modulus, this.exponent });
		}

		#endregion
	}
}
