using Rebex.Security.Cryptography ;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// PBES2 Algorithm Parameters.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The object identifier id-PBES2 identifies a password-based encryption scheme
	/// with two functions (PBES2-KDFs): one to derive a key from a password and another
	/// to encrypt a message using the scheme. The PBES2-KDF may use an arbitrary key
	/// derivation function (PBKDF); one is selected via its object identifier. Likewise,
	/// the encryption scheme may use an arbitrary encryption algorithm; one is selected
	/// via its object identifier. This class contains all information about
	/// <b>PBES2Parameters</b>.
	/// </para>
	/// </remarks>
	internal class PBES2ParametersAsn1 : IAsn1Node {
		private AlgorithmIdentifier keyDerivationAlg, keyEncryptionAlg;


		/// <summary>
		/// Creates new instance of <see cref="PBES2ParametersAsn1"/> class.
		/// </summary>
		public PBES2ParametersAsn1 () {
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="PBES2ParametersAsn1"/> class.
		/// </summary>
		public PBES2ParametersAsn1 ( AlgorithmIdentifier keyDerivationAlgorithm, AlgorithmIdentifier keyEncryptionAlgorithm ) {
			keyDerivationAlg = keyDerivationAlgorithm;
			keyEncryptionAlg = keyEncryptionAlgorithm;
		}


		/// <summary>
		/// Gets a KeyDerivationAlgorithm.
		/// </summary>
		public AlgorithmIdentifier KeyDerivationFunction {
			get {
				return keyDerivationAlg;
			}
		}

		/// <summary>
		/// Gets a KeyEncryptionAlgorithm.
		/// </summary>
		public AlgorithmIdentifier KeyEncryptionAlgorithm {
			get {
				return keyEncryptionAlg;
			}
		}

		#region IAsn1Node members

		/*
		 * This is the ASN1 representation of a PBES2Parameters structure:
		 *
		 * PBES2Parameters ::= SEQUENCE {
		 *		keyDerivationFunc  AlgorithmIdentifier,
		 *		encryptionScheme   AlgorithmIdentifier }
		 */

		void IAsn1Node.LoadHeader ( Asn1Type tag, bool constructed, int index ) {
			BerDecoder.CheckType ( Asn1Type.Sequence, tag, constructed );
		}

		/// <summary>
		/// Element 0 is the key derivation function and element 1 is the encryption scheme. Each
		/// gets a fresh identifier for the decoder to fill, which replaces any earlier value.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild ( Asn1Type tag, bool constructed, int index ) {
			switch ( index ) {
				case 0:
					keyDerivationAlg = new AlgorithmIdentifier ();
					return keyDerivationAlg;

				case 1:
					keyEncryptionAlg = new AlgorithmIdentifier ();
					return keyEncryptionAlg;

				default:
					return null;
			}
		}

		/// <summary>
		/// The SEQUENCE has no primitive content of its own. All data arrives through the child
		/// identifiers.
		/// </summary>
		void IAsn1Node.LoadContents ( byte[] data, int start, int length ) {
		}

		void IAsn1Node.EndLoading () {
			if ( keyDerivationAlg == null )
				throw new System.Security.Cryptography.CryptographicException ( "Key derivation algorithm not found in PBES2Parameters." );
			if ( keyEncryptionAlg == null )
				throw new System.Security.Cryptography.CryptographicException ( "Key encryption algorithm not found in PBES2Parameters." );
		}

		void IAsn1Node.EncodeTo ( DerEncoder encoder ) {
			// The order is fixed by the structure: key derivation first, then encryption scheme.
			encoder.WriteSequence ( new IAsn1Node[] { keyDerivationAlg, keyEncryptionAlg } );
		}

		#endregion
	}
}
