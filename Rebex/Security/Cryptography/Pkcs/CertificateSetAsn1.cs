using System.Collections ;

using Rebex.Security.Certificates ;

namespace Rebex.Security.Cryptography.Pkcs {
	/// <summary>
	/// Class for storing CMS format certificates and CRLs collection.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class contains a collection of objects which can hold certificates and CRL
	/// objects in CMS format. Such collection can be found for example in signed CMS messages.
	/// </para>
	/// </remarks>
	internal class CertificateSetAsn1 : IAsn1Node {
		// a collection of X509 certificates
		Rebex.Security.Certificates.CertificateCollection x509;

		// a collection of X509 Certification Revocation Lists
		CertificateRevocationListCollection crl;

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateSetAsn1"/> class
		/// with empty collections.
		/// </summary>
		public CertificateSetAsn1 () {
			x509 = new Rebex.Security.Certificates.CertificateCollection ();
			crl = new CertificateRevocationListCollection ();
		}

		/// <summary>
		/// Gets the collection of certificates.
		/// </summary>
		public Rebex.Security.Certificates.CertificateCollection Certificates {
			get {
				return x509;
			}
		}

		/// <summary>
		/// Gets the collection of certificate revocation lists.
		/// </summary>
		public CertificateRevocationListCollection CRLs {
			get {
				return crl;
			}
		}


		/// <summary>
		/// Gets a value indicating whether the collection is empty or not.
		/// </summary>
		/// <value>True if this <b>Certificates</b> collection is empty.</value>
		public bool IsEmpty {
			// The set counts as empty only when it holds neither a certificate nor a CRL, so a set
			// with CRLs alone is not empty.
			get {
				if (x509.Count > 0)
					return false;
				if (crl != null && crl.Count > 0)
					return false;

					return true;
			}
		}


		#region Asn1Value members

		/*
		 * This is the ASN1 representation of a CertificateSet structure:
		 *
		 * CertificateSet ::= SEQUENCE {
		 *				certificates  [0] SET OF certificates OPTIONAL,
		 *				crls          [1] SET OF CRLs OPTIONAL }
		 */

		void IAsn1Node.LoadHeader (Asn1Type tag, bool constructed, int index) {
			BerDecoder.CheckType (Asn1Type.Sequence, tag, constructed);
		}


		/// <summary>
		/// Only the two indexes below get a handler. Any other element yields null, so its content
		/// is not stored in either collection.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild (Asn1Type tag, bool constructed, int index) {
			switch (index) {
				case 65536:
					return new ImplicitTaggedNode (x509, 0, Asn1Type.Set);
					// no break needed - unreachable code

				case 65537:
					return new ImplicitTaggedNode (crl, 1, Asn1Type.Set);
					// no break needed - unreachable code

				default:
					return null;
			}
		}


		void IAsn1Node.LoadContents (byte[] data, int start, int length) {
		}


		void IAsn1Node.EndLoading () {
		}


		/// <summary>
		/// An empty collection is left out, since both fields are OPTIONAL. With both empty, an
		/// empty SEQUENCE is still written.
		/// </summary>
		void IAsn1Node.EncodeTo (DerEncoder encoder) {
			ArrayList list = new ArrayList ();

			// Certificates go in before CRLs so the elements keep the order of the structure: [0]
			// first, then [1].
			if (x509 != null && (x509.Count > 0))
				list.Add (new ImplicitTaggedNode (x509, 0, Asn1Type.Set));

			if (crl != null && (crl.Count > 0))
				list.Add (new ImplicitTaggedNode (crl, 1, Asn1Type.Set));

			encoder.WriteConstructed (Asn1Type.Sequence, list);
		}


		#endregion
	}
}
