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
	public class PublicKeyInfo : IAsn1Node
	{
		private AlgorithmIdentifier _algorithm;
		private EncodedValue _publicKey;

		public PublicKeyInfo()
		{
		}

		public PublicKeyInfo(RSAParameters parameters)
		{
			using (RSA rsa = RSA.Create())
			{
				rsa.ImportParameters(parameters);
				BerDecoder.Decode(this, rsa.ExportSubjectPublicKeyInfo());
			}
		}

		public PublicKeyInfo(DSAParameters parameters)
		{
			using (DSA dsa = DSA.Create())
			{
				dsa.ImportParameters(parameters);
				BerDecoder.Decode(this, dsa.ExportSubjectPublicKeyInfo());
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
			BerDecoder.Decode(key, _publicKey.Encoded);
			return key.Contents;
		}

		public byte[] Encode()
		{
			return DerEncoder.Encode(this);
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
			BerDecoder.Decode(info, Encode());
			return info;
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					_algorithm = new AlgorithmIdentifier();
					return _algorithm;
				case 1:
					BerDecoder.CheckType(Asn1Type.BitString, type, isConstructed);
					_publicKey = new EncodedValue();
					return _publicKey;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_algorithm == null || _publicKey == null)
				throw new CryptographicException("Invalid public key info.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { _algorithm, _publicKey });
		}
	}
}
