using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.OpenSshFileBlob
{
	internal class KW : QW
	{
		public KW()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.SW O(Rebex.IO.ZK reader, string curveName)
		{
			reader.DC();
			byte[] publicKey = reader.IC();
			byte[] privateKey = reader.IC();
			ObjectIdentifier curveOid = (ObjectIdentifier)SR.M(curveName);
			Rebex.Security.Cryptography.Pkcs.GJ privateKeyInfo = new Rebex.Security.Cryptography.Pkcs.GJ(privateKey, publicKey, curveOid);
			byte[] keyValue = Rebex.Security.Cryptography.Pkcs.PO.M(privateKeyInfo);
			return EW.V(keyValue, curveOid);
		}

		public LW A(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			byte[] publicKey = keyInfo.GetPublicKey().GetPublicKey();

			Rebex.IO.ZK privateBlob = new Rebex.IO.ZK();
			string curveName = SR.Z(keyInfo.KeyAlgorithm);
			privateBlob.RC(curveName);
			privateBlob.GC(publicKey);
			byte[] privateKey = keyInfo.GetPrivateKey();
			Rebex.Security.Cryptography.Pkcs.GJ ecKey = new Rebex.Security.Cryptography.Pkcs.GJ();
			Rebex.Security.Cryptography.Pkcs.HO.HT((Rebex.Security.Cryptography.Pkcs.WW)ecKey, privateKey);
			privateBlob.LC(ecKey.QS.R);
			Rebex.IO.ZK publicBlob = new Rebex.IO.ZK();
			publicBlob.RC(keyInfo.SshAlgorithmName);
			publicBlob.RC(curveName);
			publicBlob.GC(publicKey);
			return new LW(publicBlob.Q(), privateBlob.Q());
		}
	}
	internal class UW : QW
	{
		public UW()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.SW O(Rebex.IO.ZK reader, string curveName)
		{
			DSAParameters parameters = default(DSAParameters);
			parameters.P = reader.IC();
			parameters.Q = reader.IC();
			parameters.G = reader.IC();
			parameters.Y = reader.IC();
			parameters.X = reader.IC();
			Rebex.Security.Cryptography.Pkcs.BJ dsaKey = new Rebex.Security.Cryptography.Pkcs.BJ(parameters);
			Rebex.Security.Cryptography.Pkcs.SW result = new Rebex.Security.Cryptography.Pkcs.SW();
			result.C = dsaKey.VV();
			result.D = dsaKey.ZV();
			return result;
		}

		public LW A(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			DSAParameters parameters = keyInfo.GetDSAParameters();
			Rebex.IO.ZK privateBlob = new Rebex.IO.ZK();
			privateBlob.LC(parameters.P);
			privateBlob.LC(parameters.Q);
			privateBlob.LC(parameters.G);
			privateBlob.LC(parameters.Y);
			privateBlob.LC(parameters.X);
			Rebex.IO.ZK publicBlob = new Rebex.IO.ZK();
			publicBlob.RC("");
			publicBlob.LC(parameters.P);
			publicBlob.LC(parameters.Q);
			publicBlob.LC(parameters.G);
			publicBlob.LC(parameters.Y);
			return new LW(publicBlob.Q(), privateBlob.Q());
		}
	}
	internal class GW : QW
	{
		public const int D = 32;

		public const int C = 64;

		public GW()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.SW O(Rebex.IO.ZK reader, string curveName)
		{
			byte[] publicKey = reader.IC();
			if (publicKey.Length != 32)
			{
				throw new ArgumentException();
			}
			byte[] privateKey = reader.IC();
			if (privateKey.Length != 64)
			{
				throw new ArgumentException();
			}
            else
            {
                ObjectIdentifier ed25519Oid = new ObjectIdentifier("1.3.6.1.4.1.11591.15.1");
                return EW.V(privateKey, ed25519Oid);
            }
                
		}

		public LW A(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			byte[] publicKey = keyInfo.GetPublicKey().GetPublicKey();
			Rebex.IO.ZK privateBlob = new Rebex.IO.ZK();
			privateBlob.GC(publicKey);
			privateBlob.GC(keyInfo.GetPrivateKey());
			Rebex.IO.ZK publicBlob = new Rebex.IO.ZK();
			publicBlob.RC("ssh-ed25519");
			publicBlob.GC(publicKey);
			return new LW(publicBlob.Q(), privateBlob.Q());
		}
	}
	internal struct LW
	{
		public byte[] D;

		public byte[] C;

		public LW(byte[] publicBlob, byte[] privateBlob)
		{
			this.D = publicBlob;
			this.C = privateBlob;
		}
	}
	internal class NW : QW
	{
		public NW()
		{
		}

		public Rebex.Security.Cryptography.Pkcs.SW O(Rebex.IO.ZK reader, string curveName)
		{
			byte[] modulus = reader.DW();
			byte[] exponent = reader.DW();
			byte[] d = reader.DW();
			byte[] inverseQ = reader.DW();
			byte[] p = reader.DW();
			byte[] q = reader.DW();
			RSAParameters parameters = new RSAParameters()
			{
				Modulus = modulus,
				Exponent = exponent,
				D = d,
				InverseQ = inverseQ,
				P = p,
				Q = q
			};
			Rebex.Security.Cryptography.Pkcs.XJ rsaKey = new Rebex.Security.Cryptography.Pkcs.XJ(parameters);
			byte[] keyValue = Rebex.Security.Cryptography.Pkcs.PO.M(rsaKey);
			return EW.V(keyValue, new ObjectIdentifier("1.2.840.113549.1.1.1"));
		}

		public LW A(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo)
		{
			RSAParameters rsaParameters = keyInfo.GetRSAParameters();
			Rebex.IO.ZK privateBlob = new Rebex.IO.ZK();
			privateBlob.LC(rsaParameters.Modulus);
			privateBlob.LC(rsaParameters.Exponent);
			privateBlob.LC(rsaParameters.D);
			privateBlob.LC(rsaParameters.InverseQ);
			privateBlob.LC(rsaParameters.P);
			privateBlob.LC(rsaParameters.Q);
			return new LW(keyInfo.GetPublicKey().GetPublicKey(), privateBlob.Q());
		}
	}
}
