using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Each index from 65536 up carries context tag n in its low part (65536 + n), matching the tag
	/// given to LO in GK and EK.
	/// </summary>
	internal class LA : WW
	{
		public LA()
		{
		}

		public HT UN
		{
			get
			{
				return this.distributionPoint;
			}
		}

		public bool GN
		{
			get
			{
				// An absent flag reads as false, the same as an explicit false.
				return this.onlyContainsUserCerts != null && this.onlyContainsUserCerts.RG();
			}
		}

		public bool LN
		{
			get
			{
				return this.onlyContainsCACerts != null && this.onlyContainsCACerts.RG();
			}
		}

		public bool NN
		{
			get
			{
				return this.indirectCrl != null && this.indirectCrl.RG();
			}
		}

		public bool EN
		{
			get
			{
				return this.onlyContainsAttributeCerts != null && this.onlyContainsAttributeCerts.RG();
			}
		}

		public GA SN
		{
			get
			{
				// No reasons element gives GA.None.
				if (this.onlySomeReasons == null)
				{
					return GA.None;
				}
				return (GA)this.onlySomeReasons.GetUInt16();
			}
		}

		void WW.UK(Asn1Type type, bool constructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, constructed);
		}

		WW WW.GK(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
			case 65536:
				this.distributionPoint = new HT();
				return new LO(this.distributionPoint, 0);
			case 65537:
				this.onlyContainsUserCerts = new AA();
				return new LO(this.onlyContainsUserCerts, 1);
			case 65538:
				this.onlyContainsCACerts = new AA();
				return new LO(this.onlyContainsCACerts, 2);
			case 65539:
				this.onlySomeReasons = new BIT_STRING();
				return new LO(this.onlySomeReasons, 3);
			case 65540:
				this.indirectCrl = new AA();
				return new LO(this.indirectCrl, 4);
			case 65541:
				this.onlyContainsAttributeCerts = new AA();
				return new LO(this.onlyContainsAttributeCerts, 5);
			default:
				return null;
			}
		}

		void WW.NK()
		{
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// Only present fields are written, in tag order 0 to 5, so absent fields stay absent on a
		/// round trip.
		/// </summary>
		void WW.EK(PO writer)
		{
			writer.U(new WW[]
			{
				Tagged(0, this.distributionPoint),
				Tagged(1, this.onlyContainsUserCerts),
				Tagged(2, this.onlyContainsCACerts),
				Tagged(3, this.onlySomeReasons),
				Tagged(4, this.indirectCrl),
				Tagged(5, this.onlyContainsAttributeCerts)
			});
		}

		private static WW Tagged(int tag, WW node)
		{
			return node == null ? null : new LO(node, tag);
		}

		private HT distributionPoint;

		private AA onlyContainsUserCerts;

		private AA onlyContainsCACerts;

		private BIT_STRING onlySomeReasons;

		private AA indirectCrl;

		private AA onlyContainsAttributeCerts;
	}
}
