using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	// DSA private key structure:
	// SEQUENCE { version, p, q, g, y, x }
	internal class DsaPrivateKey : IAsn1Node
	{
		private bool complete;

		private readonly INTEGER version= new INTEGER();
		private readonly INTEGER p= new INTEGER();
		private readonly INTEGER q= new INTEGER();
		private readonly INTEGER g= new INTEGER();
		private readonly INTEGER y= new INTEGER();
		private readonly INTEGER x= new INTEGER();
		
		public DsaPrivateKey()
		{
		}

		// restore from SSH public and private key blobs
		internal DsaPrivateKey(BinaryReader publicData, BinaryReader privateData)
		{
			byte[] keyType;
			keyType = ReadBlob(publicData);
			// The key type blob must be exactly the seven ASCII bytes "ssh-dss". Anything else is
			// rejected before any number is read.
			if (keyType.Length != 7 || EncodingTools.ASCII.GetString(keyType, 0, keyType.Length) != "ssh-dss")
			{
				throw new CryptographicException("Invalid DSA private key.");
			}
			// The public blob holds p, q, g and y in that order. The private blob holds only x.
			byte[] P = ReadBlob(publicData);
			byte[] Q = ReadBlob(publicData);
			byte[] G = ReadBlob(publicData);
			byte[] Y = ReadBlob(publicData);
			byte[] X = ReadBlob(privateData);
			// Keys built here always get version 0, which EncodeTo writes first.
			this.version = new INTEGER(0);
			this.p=new INTEGER(P, true);
			this.q=new INTEGER(Q, true);
			this.g=new INTEGER(G, true);
			this.y=new INTEGER(Y, true);
			this.x=new INTEGER(X, true);
		}

		internal DsaPrivateKey(DSAParameters parameters)
		{
			this.version = new INTEGER(0);
			this.p=new INTEGER(parameters.P, true);
			this.q=new INTEGER(parameters.Q, true);
			this.g=new INTEGER(parameters.G, true);
			this.y=new INTEGER(parameters.Y, true);
			this.x=new INTEGER(parameters.X, true);
		}

		/// <summary>
		/// Reads a 4-byte length prefix, then that many bytes. For example, 00 00 00 07 followed by
		/// "ssh-dss" yields 7 bytes. If fewer than four header bytes are read, ToInt32 throws.
		/// </summary>
		private static byte[] ReadBlob(BinaryReader reader)
		{
			byte[] buf = reader.ReadBytes(4);
			// The length prefix is big-endian, so it is reversed on little-endian hosts before
			// ToInt32.
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(buf, 0, buf.Length);
			}
			int l = BitConverter.ToInt32(buf, 0);
			return reader.ReadBytes(l);
		}

		public OCTET_STRING GetPrivateKey()
		{
			return new OCTET_STRING(this.x.GetEncoded());
		}

		public AlgorithmIdentifier GetAlgorithm()
		{
			// 1.2.840.10040.4.1 is id-dsa. Its parameters are a Dss-Parms built from p, q and g.
			return new AlgorithmIdentifier(new ObjectIdentifier("1.2.840.10040.4.1"), DerEncoder.Encode(new DssParameters(this.p, this.q, this.g)));
		}

		public DSAParameters GetParameters()
		{
			return new DSAParameters()
			{
				P = INTEGER.ToBinary(this.p.Contents),
				Q = INTEGER.ToBinary(this.q.Contents),
				G = INTEGER.ToBinary(this.g.Contents),
				Y = INTEGER.ToBinary(this.y.Contents),
				X = INTEGER.ToBinary(this.x.Contents)
			};
		}

		#region IAsn1Serializable Members

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
				case 0: return this.version;
				case 1: return this.p;
				case 2: return this.q;
				case 3: return this.g;
				case 4: return this.y;
				// Only reaching the sixth element (x) marks the key complete, so EndLoading rejects a
				// sequence with fewer than six elements.
				case 5: this.complete = true; return this.x;

				default: return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buf, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (!this.complete)
			{
				throw new CryptographicException("Invalid DssPrivateKey.");
			}
		}

		public void EncodeTo(DerEncoder writer)
		{
			// The write order must match the index order used in GetChild.
			writer.WriteSequence(new IAsn1Node[] { this.version, this.p, this.q, this.g, this.y, this.x });
		}

		#endregion
	}
}
