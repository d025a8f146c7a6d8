using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A public key with its algorithm (RFC 5280 4.1.2.7, SubjectPublicKeyInfo):
	/// SEQUENCE { algorithm AlgorithmIdentifier, subjectPublicKey BIT STRING }.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class PublicKeyInfo : WW
	{
		private AlgorithmIdentifier _algorithm;
		private EO _publicKey;

		public PublicKeyInfo()
		{
		}

		public PublicKeyInfo(RSAParameters parameters)
		{
			using (RSA rsa = RSA.Create())
			{
				rsa.ImportParameters(parameters);
				HO.HT(this, rsa.ExportSubjectPublicKeyInfo());
			}
		}

		public PublicKeyInfo(DSAParameters parameters)
		{
			using (DSA dsa = DSA.Create())
			{
				dsa.ImportParameters(parameters);
				HO.HT(this, dsa.ExportSubjectPublicKeyInfo());
			}
		}

		/// <summary>
		/// The DER encoding of the SubjectPublicKeyInfo.
		/// </summary>
		/// <summary>
		/// The key itself: the contents of the subjectPublicKey BIT STRING.
		/// </summary>
		internal byte[] GetPublicKey()
		{
			BIT_STRING key = new BIT_STRING();
			HO.HT(key, _publicKey.R);
			return key.Contents;
		}

		public byte[] Encode()
		{
			return PO.M(this);
		}

		public Rebex.Security.Certificates.KeyAlgorithm GetKeyAlgorithm()
		{
			switch (_algorithm.Oid.Value)
			{
				case "1.2.840.113549.1.1.1": return Rebex.Security.Certificates.KeyAlgorithm.RSA;
				case "1.2.840.10040.4.1": return Rebex.Security.Certificates.KeyAlgorithm.DSA;
				default: return Rebex.Security.Certificates.KeyAlgorithm.Unsupported;
			}
		}

		public RSAParameters GetRSAParameters()
		{
			using (RSA rsa = RSA.Create())
			{
				rsa.ImportSubjectPublicKeyInfo(Encode(), out _);
				return rsa.ExportParameters(false);
			}
		}

		/// <summary>
		/// The same key as the older SubjectPublicKeyInfo type.
		/// </summary>
		internal SubjectPublicKeyInfo Export()
		{
			SubjectPublicKeyInfo info = new SubjectPublicKeyInfo(true);
			HO.HT(info, Encode());
			return info;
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
					_algorithm = new AlgorithmIdentifier();
					return _algorithm;
				case 1:
					HO.IT(Asn1Type.BitString, type, isConstructed);
					_publicKey = new EO();
					return _publicKey;
			}
			return null;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (_algorithm == null || _publicKey == null)
				throw new CryptographicException("Invalid public key info.");
		}

		void WW.EK(PO encoder)
		{
			encoder.U(new WW[] { _algorithm, _publicKey });
		}
	}
}
