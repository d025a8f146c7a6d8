using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Password Based Encryption Scheme PBES1 Algorithm Parameters.
	/// </summary>
	/// <remarks>
	/// This class contains all information about <b>PBEParameter</b>.
	/// </remarks>
	internal class PBEParameterAsn1 : IAsn1Node
	{
        private bool parsing = false;
		private readonly OCTET_STRING salt = new OCTET_STRING ();
		private readonly INTEGER iterations = new INTEGER ();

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
			salt = new OCTET_STRING (pbeSalt);
			this.iterations = new INTEGER (iterations);
		}

		/// <summary>
		/// Gets the PBE salt.
		/// </summary>
		/// <returns>A copy of the salt.</returns>
		public byte[] GetPBESalt() {
			// A copy is returned so callers cannot change the stored salt.
			return (byte[])salt.Contents.Clone();
		}

		/// <summary>
		/// Gets the number of iterations.
		/// </summary>
		public int Iterations {
			get {
				return iterations.GetValueInt32();
			}
		}


		#region IAsn1Node members

		/*
		 * This is the ASN1 representation of a PBEParameter structure:
		 *
		 * PBEParameter ::= SEQUENCE {
		 *		salt   OCTET STRING SIZE(8),
		 *		iterationCount   INTEGER }
		 */

		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int index) {
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index) {
			switch(index) {
				case 0:
					return salt;

				case 1:
                    // The flag is set only once the second element, the iteration count, is
                    // reached. A sequence holding only a salt fails EndLoading.
                    parsing = true;
					return iterations;

				default:
					return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] data, int start, int length) {
		}

		void IAsn1Node.EndLoading() {
			if(!parsing)
				throw new System.Security.Cryptography.CryptographicException("Invalid PBEParameter.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder) {
			// Salt comes first and the iteration count second, matching PBEParameter.
			encoder.WriteSequence(new IAsn1Node[] { salt, iterations });
		}

		#endregion
	}
}
