using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Each index from 65536 up carries context tag n in its low part (65536 + n), matching the tag
	/// given to ExplicitTaggedNode in GetChild and EncodeTo.
	/// </summary>
	internal class IssuingDistributionPoint : IAsn1Node
	{
		public IssuingDistributionPoint()
		{
		}

		public DistributionPointName DistributionPoint
		{
			get
			{
				return this.distributionPoint;
			}
		}

		public bool OnlyContainsUserCerts
		{
			get
			{
				// An absent flag reads as false, the same as an explicit false.
				return this.onlyContainsUserCerts != null && this.onlyContainsUserCerts.IsTrue();
			}
		}

		public bool OnlyContainsCACerts
		{
			get
			{
				return this.onlyContainsCACerts != null && this.onlyContainsCACerts.IsTrue();
			}
		}

		public bool IndirectCrl
		{
			get
			{
				return this.indirectCrl != null && this.indirectCrl.IsTrue();
			}
		}

		public bool OnlyContainsAttributeCerts
		{
			get
			{
				return this.onlyContainsAttributeCerts != null && this.onlyContainsAttributeCerts.IsTrue();
			}
		}

		public ReasonFlags OnlySomeReasons
		{
			get
			{
				// No reasons element gives ReasonFlags.None.
				if (this.onlySomeReasons == null)
				{
					return ReasonFlags.None;
				}
				return (ReasonFlags)this.onlySomeReasons.GetUInt16();
			}
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
			case 65536:
				this.distributionPoint = new DistributionPointName();
				return new ExplicitTaggedNode(this.distributionPoint, 0);
			case 65537:
				this.onlyContainsUserCerts = new BOOLEAN();
				return new ExplicitTaggedNode(this.onlyContainsUserCerts, 1);
			case 65538:
				this.onlyContainsCACerts = new BOOLEAN();
				return new ExplicitTaggedNode(this.onlyContainsCACerts, 2);
			case 65539:
				this.onlySomeReasons = new BIT_STRING();
				return new ExplicitTaggedNode(this.onlySomeReasons, 3);
			case 65540:
				this.indirectCrl = new BOOLEAN();
				return new ExplicitTaggedNode(this.indirectCrl, 4);
			case 65541:
				this.onlyContainsAttributeCerts = new BOOLEAN();
				return new ExplicitTaggedNode(this.onlyContainsAttributeCerts, 5);
			default:
				return null;
			}
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// Only present fields are written, in tag order 0 to 5, so absent fields stay absent on a
		/// round trip.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[]
			{
				Tagged(0, this.distributionPoint),
				Tagged(1, this.onlyContainsUserCerts),
				Tagged(2, this.onlyContainsCACerts),
				Tagged(3, this.onlySomeReasons),
				Tagged(4, this.indirectCrl),
				Tagged(5, this.onlyContainsAttributeCerts)
			});
		}

		private static IAsn1Node Tagged(int tag, IAsn1Node node)
		{
			return node == null ? null : new ExplicitTaggedNode(node, tag);
		}

		private DistributionPointName distributionPoint;

		private BOOLEAN onlyContainsUserCerts;

		private BOOLEAN onlyContainsCACerts;

		private BIT_STRING onlySomeReasons;

		private BOOLEAN indirectCrl;

		private BOOLEAN onlyContainsAttributeCerts;
	}
}
