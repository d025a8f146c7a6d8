using System;
using System.Security.Cryptography;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// ThisUpdate and NextUpdate info.
	/// </summary>
	internal class UpdateTimes : IAsn1Node
	{
		private Asn1Time effectiveDate;
		private Asn1Time expirationDate;

		internal UpdateTimes() { }

		internal UpdateTimes(DateTime effectiveDate, DateTime expirationDate)
		{
			this.effectiveDate = new Asn1Time(effectiveDate);
			this.expirationDate = new Asn1Time(expirationDate);
		}

		public DateTime EffectiveDate { get { return effectiveDate.ToDateTime(); } }
        public DateTime ExpirationDate { get { return expirationDate.ToDateTime(); } }

		/// <summary>
		/// The element must be a sequence; the tag and constructed flag are handed to BerDecoder.CheckType for the
		/// check.
		/// </summary>
		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int length)
		{
			// Here length is the child's position in the sequence. Position 0 is the effective
			// date and 1 the expiration date, and any further child gets null.
			switch (length)
			{
                case 0x00:
                    effectiveDate = new Asn1Time();
                    return effectiveDate;

                case 0x01:
                    expirationDate = new Asn1Time();
                    return expirationDate;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Both dates are required, so a sequence missing either one fails while it is read rather
		/// than later, when EffectiveDate or ExpirationDate is accessed.
		/// </summary>
		void IAsn1Node.EndLoading()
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
		/// Children are written in the order GetChild reads them: effective date, then expiration date.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			DerEncoder writer2 = writer;   
			IAsn1Node[] array = new IAsn1Node[2];
			int constructed = 0;
			IAsn1Node wW = this.effectiveDate;
			array[constructed] = wW;
			IAsn1Node wW2 = this.expirationDate;
			array[1] = wW2;
			writer2.WriteSequence(array);
		}
	}

    internal class ObjectIdentifierCollection : CryptographicCollection, IAsn1Node
    {
		internal ObjectIdentifierCollection() : base(Asn1Type.Sequence) { }

		/// <summary>
		/// Every child becomes an OBJECT_IDENTIFIER appended in arrival order, whatever its tag or index.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index)
		{
			OBJECT_IDENTIFIER item = new OBJECT_IDENTIFIER();
			base.AddItem(item);
			return item;
		}

		[System.Runtime.CompilerServices.IndexerName("EL")]
		public new ObjectIdentifier this[int index]
		{
			get
			{
				OBJECT_IDENTIFIER item = (OBJECT_IDENTIFIER)base[index];
				return item.Oid;
			}
			// Null is rejected so that every item stays an OBJECT_IDENTIFIER and the cast in the getter holds.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				base[index] = new OBJECT_IDENTIFIER(value);
			}
		}

		public void Add(ObjectIdentifier value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("oid");
			}
			base.AddItem(new OBJECT_IDENTIFIER(value));
		}
	}
}
