using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	// RFC 3279, section 2.3.2, Dss-Parms
	internal class DR : WW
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

		internal DR()
		{
		}

		/// <summary>
		/// Keeps the given p, q and g. BJ.ZV passes its own fields here.
		/// </summary>
		internal DR(INTEGER p, INTEGER q, INTEGER g)
		{
			this.p = p;
			this.q= q;
			this.g = g;
		}

		/// <summary>
		/// Y and X are left null because these are domain parameters only.
		/// </summary>
		public DSAParameters XG()
		{
			return new DSAParameters()
			{
				P = INTEGER.ToBinary(this.p.R),
				Q = INTEGER.ToBinary(this.q.R),
				G = INTEGER.ToBinary(this.g.R)
			};
		}

		#region IAsn1Serializable Members

		void WW.UK(Asn1Type type, bool constructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, constructed);
		}

		WW WW.GK(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
				case 0: return this.p;
				case 1: return this.q;
				// All three elements are needed. NK rejects a Dss-Parms that stops before g.
				case 2: this.complete = true; return this.g;

				default: return null;
			}
		}

		void WW.LK(byte[] buf, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (!this.complete)
			{
				throw new CryptographicException("Invalid DssParms.");
			}
		}

		public void EK(PO writer)
		{
			writer.U(new WW[] { this.p, this.q, this.g });
		}

		#endregion
	}
}
