using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	// RFC 3279, section 2.3.2, Dss-Parms
	internal class DssParameters : IAsn1Node
	{
		//from rfc3279 2.3.2
		//	Dss-Parms  ::=  SEQUENCE  {
		//					 p             INTEGER,
		//					 q             INTEGER,
		//					 g             INTEGER  }

		private bool complete;

		private readonly INTEGER p = new INTEGER();
		private readonly INTEGER q = new INTEGER();
		private readonly INTEGER g = new INTEGER();

		internal DssParameters()
		{
		}

		/// <summary>
		/// Keeps the given p, q and g. DsaPrivateKey.GetAlgorithm passes its own fields here.
		/// </summary>
		internal DssParameters(INTEGER p, INTEGER q, INTEGER g)
		{
			this.p = p;
			this.q= q;
			this.g = g;
		}

		/// <summary>
		/// Y and X are left null because these are domain parameters only.
		/// </summary>
		public DSAParameters GetParameters()
		{
			return new DSAParameters()
			{
				P = INTEGER.ToBinary(this.p.Contents),
				Q = INTEGER.ToBinary(this.q.Contents),
				G = INTEGER.ToBinary(this.g.Contents)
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
				case 0: return this.p;
				case 1: return this.q;
				// All three elements are needed. EndLoading rejects a Dss-Parms that stops before g.
				case 2: this.complete = true; return this.g;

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
				throw new CryptographicException("Invalid DssParms.");
			}
		}

		public void EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[] { this.p, this.q, this.g });
		}

		#endregion
	}
}
