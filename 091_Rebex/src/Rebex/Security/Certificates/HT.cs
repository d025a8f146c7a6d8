using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a CHOICE from CRL distribution point structure
	/// </summary>
	internal class HT : WW
	{
		private AttributeTypeCollection _fullName;

		private EO _nameRelativeToCRLIssuer;

		private WW _internalEntry;

		/// <summary>
		/// Returns the first QR.O entry of the full name. Returns null when the full name is
		/// absent, for example when the relative form was decoded.
		/// </summary>
		public string ZN
		{
			get
			{
				if (_fullName == null)
				{
					return null;
				}
				string[] array = _fullName.ToStringArray(AttributeType.Uri);
				if (array.Length == 0)
				{
					return null;
				}
				return array[0];
			}
			set
			{
				// The two names form a CHOICE, so the relative name is cleared and encoding writes
				// only the full name.
				_nameRelativeToCRLIssuer = null;
				_fullName = new AttributeTypeCollection();
				_fullName.Add(value, AttributeType.Uri);
			}
		}

		internal DistinguishedName VN
		{
			get
			{
				if (_fullName == null)
				{
					return null;
				}
				DistinguishedName[] array = _fullName.ToNameArray();
				if (array.Length == 0)
				{
					return null;
				}
				return array[0];
			}
		}

		void WW.UK(Asn1Type type, bool constructed, int context)
		{
			HO.IT(Asn1Type.Tagged, type, constructed);
			// Tag [0] is the full name, decoded as a SEQUENCE. Tag [1] is the relative name,
			// decoded as a SET. Any other tag throws.
			switch (context)
			{
				case 65536:
					_internalEntry = (_fullName = new AttributeTypeCollection());
					type = Asn1Type.Sequence;
					break;
				case 65537:
					_internalEntry = (_nameRelativeToCRLIssuer = new EO());
					type = Asn1Type.Set;
					break;
				default:
					throw new System.Exception();
			}
			_internalEntry.UK(type, constructed, context);
		}

		/// <summary>
		/// GK, LK and NK forward to the chosen alternative. UK must run first, or _internalEntry is
		/// null.
		/// </summary>
		WW WW.GK(Asn1Type type, bool constructed, int context)
		{
			return _internalEntry.GK(type, constructed, context);
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
			_internalEntry.LK(buffer, offset, count);
		}

		void WW.NK()
		{
			_internalEntry.NK();
		}

		void WW.EK(PO encoder)
		{
			// The full name takes precedence as [0]. Otherwise the relative name is written as
			// [1].
			if (_fullName != null)
			{
				encoder.WriteTagged(0, false, PO.M(_fullName));
				return;
			}
			encoder.WriteTagged(1, false, PO.M(_nameRelativeToCRLIssuer));
		}
	}
}
