using System;
using System.Numerics;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A PKCS#8 private key (RFC 5208 5): SEQUENCE { version 0, algorithm Algorithm, privateKey OCTET STRING PrivateKey }, as the
	/// OpenSSH key blob readers (OpenSshFileBlob) give it.
	/// </summary>
	internal class PrivateKeyInfoNode : IAsn1Node
	{
		private INTEGER version = new INTEGER(0);

		public OCTET_STRING PrivateKey;

		public AlgorithmIdentifier Algorithm;

		public PrivateKeyInfoNode()
		{
		}

		/// <summary>
		/// A key of the given version and private key under an algorithm with no parameters.
		/// </summary>
		public PrivateKeyInfoNode(INTEGER version, OCTET_STRING privateKey, ObjectIdentifier algorithm)
		{
			this.version = version;
			PrivateKey = privateKey;
			Algorithm = new AlgorithmIdentifier(algorithm, null);
		}

		public INTEGER Version
		{
			get { return version; }
		}

		/// <summary>
		/// The key as the public PrivateKeyInfo.
		/// </summary>
		public PrivateKeyInfo ToPrivateKeyInfo()
		{
			return new PrivateKeyInfo(DerEncoder.Encode(this));
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0: version = new INTEGER(); return version;
				case 1: Algorithm = new AlgorithmIdentifier(); return Algorithm;
				case 2: PrivateKey = new OCTET_STRING(); return PrivateKey;
				default: return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (Algorithm == null || PrivateKey == null)
				throw new CryptographicException("Invalid private key info.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { version, Algorithm, PrivateKey });
		}
	}

	/// <summary>
	/// An EC private key (RFC 5915 3): SEQUENCE { version 1, privateKey OCTET STRING PrivateKey, [0] curve OPTIONAL,
	/// [1] publicKey BIT STRING OPTIONAL }.
	/// </summary>
	internal class EcPrivateKey : IAsn1Node
	{
		private INTEGER version = new INTEGER(1);

		public OCTET_STRING PrivateKey;

		private OBJECT_IDENTIFIER curve;

		/// <summary>
		/// The public key (the uncompressed point), when present.
		/// </summary>
		public BIT_STRING PublicKey;

		public EcPrivateKey()
		{
		}

		/// <summary>
		/// The private key is stored at the curve's size (RFC 5915 3), the size of a coordinate of the uncompressed
		/// public point; an mpint's sign byte or lost leading zeros are undone.
		/// </summary>
		public EcPrivateKey(byte[] privateKey, byte[] publicKey, ObjectIdentifier curve)
		{
			int size = (publicKey.Length - 1) / 2;
			PrivateKey = new OCTET_STRING(INTEGER.ToBinary(privateKey, size, size));
			this.curve = new OBJECT_IDENTIFIER(curve);
			PublicKey = new BIT_STRING(publicKey, 0);
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0: version = new INTEGER(); return version;
				case 1: PrivateKey = new OCTET_STRING(); return PrivateKey;
				case 0x10000: curve = new OBJECT_IDENTIFIER(); return new ExplicitTaggedNode(curve, 0);
				case 0x10001: PublicKey = new BIT_STRING(); return new ExplicitTaggedNode(PublicKey, 1);
				default: return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (PrivateKey == null)
				throw new CryptographicException("Invalid EC private key.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { version, PrivateKey, curve == null ? null : new ExplicitTaggedNode(curve, 0), PublicKey == null ? null : new ExplicitTaggedNode(PublicKey, 1) });
		}
	}

	/// <summary>
	/// An RSA private key (RFC 8017 A.1.2): SEQUENCE { version 0, n, e, d, p, q, d mod (p-1), d mod (q-1), qInv };
	/// the two exponents are computed when the parameters lack them.
	/// </summary>
	internal class RsaPrivateKey : IAsn1Node
	{
		private readonly INTEGER[] values;

		public RsaPrivateKey(RSAParameters parameters)
		{
			byte[] dp = parameters.DP ?? Reduce(parameters.D, parameters.P);
			byte[] dq = parameters.DQ ?? Reduce(parameters.D, parameters.Q);
			values = new INTEGER[]
			{
				new INTEGER(0),
				new INTEGER(parameters.Modulus, true), new INTEGER(parameters.Exponent, true), new INTEGER(parameters.D, true),
				new INTEGER(parameters.P, true), new INTEGER(parameters.Q, true), new INTEGER(dp, true), new INTEGER(dq, true),
				new INTEGER(parameters.InverseQ, true),
			};
		}

		private static byte[] Reduce(byte[] d, byte[] prime)
		{
			BigInteger value = new BigInteger(d, true, true) % (new BigInteger(prime, true, true) - 1);
			return value.ToByteArray(true, true);
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			return index < values.Length ? values[index] : null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(values);
		}
	}
}
