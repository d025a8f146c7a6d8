using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Password Based Encryption Scheme PBES1 Algorithm Parameters.
	/// </summary>
	/// <remarks>
	/// This class contains all information about <b>PBEParameter</b>.
	/// </remarks>
	internal class PBEParameterAsn1 : Asn1Value
	{
        private bool parsing = false;
		private readonly OctetStringAsn1 salt = new OctetStringAsn1 ();
		private readonly IntegerAsn1 iterations = new IntegerAsn1 ();

		/// <summary>
		/// Initializes a new instance of the <see cref="PBEParameterAsn1"/> class.
		/// </summary>
		public PBEParameterAsn1 () {
		}
		
		/// <summary>
		/// Creates new instance with custom values.
		/// </summary>
		/// <param name="pbeSalt">The PBE salt.</param>
		/// <param name="iterations">The number of iterations.</param>
		public PBEParameterAsn1 (byte[] pbeSalt, int iterations) {
			// Readonly fields may be reassigned in a constructor, which replaces the empty
			// instances made by the field initialisers.
			salt = new OctetStringAsn1 (pbeSalt);
			this.iterations = new IntegerAsn1 (iterations);
		}

		/// <summary>
		/// Gets the PBE salt.
		/// </summary>
		/// <returns>A copy of the salt.</returns>
		public byte[] GetPBESalt() {
			// A copy is returned so callers cannot change the stored salt.
			return (byte[])salt.Octets.Clone();
		}

		/// <summary>
		/// Gets the number of iterations.
		/// </summary>
		public int Iterations {
			get {
				return iterations.GetInt32();
			}
		}


		#region Asn1Value members

		/*
		 * This is the ASN1 representation of a PBEParameter structure:
		 *
		 * PBEParameter ::= SEQUENCE {
		 *		salt   OCTET STRING SIZE(8),
		 *		iterationCount   INTEGER }
		 */

		void Asn1Value.HandleOpenTag(Asn1Type tag, bool constructed, int index) {
			Asn1Helper.CheckSequenceTag(Asn1Type.Sequence, tag, constructed);
		}

		Asn1Value Asn1Value.HandleDataTag(Asn1Type tag, bool constructed, int index) {
			switch(index) {
				case 0:
					return salt;

				case 1:
                    // The flag is set only once the second element, the iteration count, is
                    // reached. A sequence holding only a salt fails CheckAfterDecoding.
                    parsing = true;
					return iterations;

				default:
					return null;
			}
		}

		void Asn1Value.HandleData(byte[] data, int start, int length) {
		}

		void Asn1Value.CheckAfterDecoding() {
			if(!parsing)
				throw new System.Security.Cryptography.CryptographicException("Invalid PBEParameter.");
		}

		void Asn1Value.EncodeData(DerEncoder encoder) {
			// Salt comes first and the iteration count second, matching PBEParameter.
			encoder.EncodeSequence(new Asn1Value[] { salt, iterations });
		}

		#endregion
	}
}
