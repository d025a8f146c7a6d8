using System;
using System.Numerics;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A PKCS#8 private key (RFC 5208 5): SEQUENCE { version 0, algorithm D, privateKey OCTET STRING C }, as the
	/// OpenSSH key blob readers (OpenSshFileBlob) give it.
	/// </summary>
	internal class SW : WW
	{
		private INTEGER version = new INTEGER(0);

		public OCTET_STRING C;

		public AlgorithmIdentifier D;

		public SW()
		{
		}

		/// <summary>
		/// A key of the given version and private key under an algorithm with no parameters.
		/// </summary>
		public SW(INTEGER version, OCTET_STRING privateKey, ObjectIdentifier algorithm)
		{
			this.version = version;
			C = privateKey;
			D = new AlgorithmIdentifier(algorithm, null);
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
			return new PrivateKeyInfo(PO.M(this));
		}

		void WW.UK(Asn1Type type, bool isConstructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, isConstructed);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0: version = new INTEGER(); return version;
				case 1: D = new AlgorithmIdentifier(); return D;
				case 2: C = new OCTET_STRING(); return C;
				default: return null;
			}
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (D == null || C == null)
				throw new CryptographicException("Invalid private key info.");
		}

		void WW.EK(PO encoder)
		{
			encoder.U(new WW[] { version, D, C });
		}
	}

	/// <summary>
	/// An EC private key (RFC 5915 3): SEQUENCE { version 1, privateKey OCTET STRING QS, [0] curve OPTIONAL,
	/// [1] publicKey BIT STRING OPTIONAL }.
	/// </summary>
	internal class GJ : WW
	{
		private INTEGER version = new INTEGER(1);

		public OCTET_STRING QS;

		private YR curve;

		/// <summary>
		/// The public key (the uncompressed point), when present.
		/// </summary>
		public BIT_STRING KS;

		public GJ()
		{
		}

		/// <summary>
		/// The private key is stored at the curve's size (RFC 5915 3), the size of a coordinate of the uncompressed
		/// public point; an mpint's sign byte or lost leading zeros are undone.
		/// </summary>
		public GJ(byte[] privateKey, byte[] publicKey, ObjectIdentifier curve)
		{
			int size = (publicKey.Length - 1) / 2;
			QS = new OCTET_STRING(INTEGER.ToBinary(privateKey, size, size));
			this.curve = new YR(curve);
			KS = new BIT_STRING(publicKey, 0);
		}

		void WW.UK(Asn1Type type, bool isConstructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, isConstructed);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0: version = new INTEGER(); return version;
				case 1: QS = new OCTET_STRING(); return QS;
				case 0x10000: curve = new YR(); return new LO(curve, 0);
				case 0x10001: KS = new BIT_STRING(); return new LO(KS, 1);
				default: return null;
			}
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (QS == null)
				throw new CryptographicException("Invalid EC private key.");
		}

		void WW.EK(PO encoder)
		{
			encoder.U(new WW[] { version, QS, curve == null ? null : new LO(curve, 0), KS == null ? null : new LO(KS, 1) });
		}
	}

	/// <summary>
	/// An RSA private key (RFC 8017 A.1.2): SEQUENCE { version 0, n, e, d, p, q, d mod (p-1), d mod (q-1), qInv };
	/// the two exponents are computed when the parameters lack them.
	/// </summary>
	internal class XJ : WW
	{
		private readonly INTEGER[] values;

		public XJ(RSAParameters parameters)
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

		void WW.UK(Asn1Type type, bool isConstructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, isConstructed);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			return index < values.Length ? values[index] : null;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO encoder)
		{
			encoder.U(values);
		}
	}
}
