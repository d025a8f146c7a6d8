using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An algorithm and its parameters (RFC 5280 4.1.1.2):
	/// SEQUENCE { algorithm OBJECT IDENTIFIER, parameters ANY DEFINED BY algorithm OPTIONAL }.
	/// </summary>
	[ComVisible(false)]
	public class AlgorithmIdentifier : WW
	{
		private YR _algorithm;
		private EO _parameters;

		internal AlgorithmIdentifier()
		{
		}

		/// <summary>
		/// parameters holds the encoded parameters, or null when they are absent.
		/// </summary>
		public AlgorithmIdentifier(ObjectIdentifier oid, byte[] parameters)
		{
			_algorithm = new YR(oid);
			if (parameters != null)
				_parameters = new EO(parameters);
		}

		public ObjectIdentifier Oid
		{
			get { return _algorithm.XV; }
		}

		/// <summary>
		/// The content-encryption cipher this identifier names (RFC 3370 2.1, RFC 3565): the CBC
		/// modes of DES, TripleDES and AES, with the IV from the OCTET STRING parameters.
		/// </summary>
		internal SymmetricKeyAlgorithm GetEncryptionAlgorithm()
		{
			SymmetricKeyAlgorithmId id;
			switch (Oid.Value)
			{
				case "1.3.14.3.2.7":
					id = SymmetricKeyAlgorithmId.DES;
					break;
				case "1.2.840.113549.3.7":
					id = SymmetricKeyAlgorithmId.TripleDES;
					break;
				case "2.16.840.1.101.3.4.1.2":
				case "2.16.840.1.101.3.4.1.22":
				case "2.16.840.1.101.3.4.1.42":
					id = SymmetricKeyAlgorithmId.AES;
					break;
				default:
					throw new CryptographicException("Unsupported encryption algorithm.");
			}
			if (_parameters == null)
				throw new CryptographicException("Encryption algorithm identifier does not contain an IV.");
			return new SymmetricKeyAlgorithm(id, OCTET_STRING.Decode(_parameters.R).R);
		}

		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			HO.IT(Asn1Type.Sequence, type, isConstructed);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					_algorithm = new YR();
					return _algorithm;
				case 1:
					_parameters = new EO();
					return _parameters;
			}
			return null;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (_algorithm == null)
				throw new CryptographicException("Algorithm identifier does not contain an identifier.");
		}

		void WW.EK(PO encoder)
		{
			encoder.U(new WW[] { _algorithm, _parameters });
		}
	}
}
