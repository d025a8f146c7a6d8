using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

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
		/// The encoded parameters, or null when they are absent.
		/// </summary>
		internal byte[] GetParameters()
		{
			return _parameters == null ? null : _parameters.R;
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

		/// <summary>
		/// The signature algorithm identifier of a hash and key algorithm pair (PKCS#1 RSA, RFC 3279 DSA).
		/// </summary>
		internal static AlgorithmIdentifier CreateSignatureAlgorithmIdentifier(SignatureHashAlgorithm hashAlgorithm, KeyAlgorithm keyAlgorithm)
		{
			string oid = null;
			if (keyAlgorithm == KeyAlgorithm.RSA)
			{
				switch (hashAlgorithm)
				{
					case SignatureHashAlgorithm.MD5: oid = YR.MA; break;
					case SignatureHashAlgorithm.SHA1: oid = YR.DT; break;
					case SignatureHashAlgorithm.SHA256: oid = YR.CT; break;
					case SignatureHashAlgorithm.SHA384: oid = YR.WT; break;
					case SignatureHashAlgorithm.SHA512: oid = YR.YT; break;
				}
				if (oid != null)
					return new AlgorithmIdentifier(new ObjectIdentifier(oid), PO.M(new NULL()));
			}
			else if (keyAlgorithm == KeyAlgorithm.DSA && hashAlgorithm == SignatureHashAlgorithm.SHA1)
			{
				return new AlgorithmIdentifier(new ObjectIdentifier(YR.TT), null);
			}
			throw new CryptographicException("Unsupported signature algorithm.");
		}

		/// <summary>
		/// The digest algorithm identifier of a hash algorithm, or null for one without an identifier.
		/// </summary>
		internal static AlgorithmIdentifier GetAlgorithmIdentifier(SignatureHashAlgorithm hashAlgorithm)
		{
			string oid;
			switch (hashAlgorithm)
			{
				case SignatureHashAlgorithm.MD5: oid = YR.JT; break;
				case SignatureHashAlgorithm.SHA1: oid = YR.RT; break;
				case SignatureHashAlgorithm.SHA256: oid = YR.QT; break;
				case SignatureHashAlgorithm.SHA384: oid = YR.KT; break;
				case SignatureHashAlgorithm.SHA512: oid = YR.UT; break;
				default: return null;
			}
			return new AlgorithmIdentifier(new ObjectIdentifier(oid), PO.M(new NULL()));
		}

		/// <summary>
		/// The hash algorithm this identifier names, itself or as part of a signature algorithm.
		/// </summary>
		internal SignatureHashAlgorithm GetHashAlgorithmType()
		{
			switch (Oid.Value)
			{
				case YR.JT: case YR.MA: return SignatureHashAlgorithm.MD5;
				case YR.RT: case YR.DT: case YR.TT: return SignatureHashAlgorithm.SHA1;
				case YR.QT: case YR.CT: return SignatureHashAlgorithm.SHA256;
				case YR.KT: case YR.WT: return SignatureHashAlgorithm.SHA384;
				case YR.UT: case YR.YT: return SignatureHashAlgorithm.SHA512;
				default: return SignatureHashAlgorithm.Unsupported;
			}
		}

		internal HashingAlgorithmId MN()
		{
			switch (GetHashAlgorithmType())
			{
				case SignatureHashAlgorithm.MD5: return HashingAlgorithmId.MD5;
				case SignatureHashAlgorithm.SHA1: return HashingAlgorithmId.SHA1;
				case SignatureHashAlgorithm.SHA256: return HashingAlgorithmId.SHA256;
				case SignatureHashAlgorithm.SHA384: return HashingAlgorithmId.SHA384;
				case SignatureHashAlgorithm.SHA512: return HashingAlgorithmId.SHA512;
				default: throw new CryptographicException("Unsupported hash algorithm.");
			}
		}

		/// <summary>
		/// The hashing algorithm this identifier names, or null when it names none supported.
		/// </summary>
		internal HashingAlgorithm GetHashingAlgorithm()
		{
			return GetHashAlgorithmType() == SignatureHashAlgorithm.Unsupported ? null : new HashingAlgorithm(MN());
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
