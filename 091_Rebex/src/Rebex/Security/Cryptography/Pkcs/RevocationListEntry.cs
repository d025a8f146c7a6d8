using System;
using System.Security.Cryptography;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// ThisUpdate and NextUpdate info.
	/// </summary>
	internal class MT : WW
	{
		private XO effectiveDate;
		private XO expirationDate;

		internal MT() { }

		internal MT(DateTime effectiveDate, DateTime expirationDate)
		{
			this.effectiveDate = new XO(effectiveDate);
			this.expirationDate = new XO(expirationDate);
		}

		public DateTime NE { get { return effectiveDate.YG(); } }
        public DateTime EE { get { return expirationDate.YG(); } }

		/// <summary>
		/// The element must be a sequence; the tag and constructed flag are handed to HO.IT for the
		/// check.
		/// </summary>
		void WW.UK(Asn1Type tag, bool constructed, int length)
		{
			HO.IT(Asn1Type.Sequence, tag, constructed);
		}

		WW WW.GK(Asn1Type tag, bool constructed, int length)
		{
			// Here length is the child's position in the sequence. Position 0 is the effective
			// date and 1 the expiration date, and any further child gets null.
			switch (length)
			{
                case 0x00:
                    effectiveDate = new XO();
                    return effectiveDate;

                case 0x01:
                    expirationDate = new XO();
                    return expirationDate;
			}
			return null;
		}

		void WW.LK(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Both dates are required, so a sequence missing either one fails while it is read rather
		/// than later, when NE or EE is accessed.
		/// </summary>
		void WW.NK()
		{
			if (effectiveDate == null)
			{
				throw new CryptographicException("Effective date not found in certificate.");
			}
			if (expirationDate == null)
			{
				throw new CryptographicException("Expiration date not found in certificate.");
			}
		}

		/// <summary>
		/// Children are written in the order GK reads them: effective date, then expiration date.
		/// </summary>
		void WW.EK(PO writer)
		{
			PO writer2 = writer;   
			WW[] array = new WW[2];
			int constructed = 0;
			WW wW = this.effectiveDate;
			array[constructed] = wW;
			WW wW2 = this.expirationDate;
			array[1] = wW2;
			writer2.U(array);
		}
	}

    internal class DJ : CryptographicCollection, WW
    {
		internal DJ() : base(Asn1Type.Sequence) { }

		/// <summary>
		/// Every child becomes a YR appended in arrival order, whatever its tag or index.
		/// </summary>
		WW WW.GK(Asn1Type tag, bool constructed, int index)
		{
			YR item = new YR();
			base.ZL(item);
			return item;
		}

		[System.Runtime.CompilerServices.IndexerName("EL")]
		public new ObjectIdentifier this[int index]
		{
			get
			{
				YR item = (YR)base[index];
				return item.XV;
			}
			// Null is rejected so that every item stays a YR and the cast in the getter holds.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				base[index] = new YR(value);
			}
		}

		public void ZL(ObjectIdentifier value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("oid");
			}
			base.ZL(new YR(value));
		}
	}
}
