using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a CHOICE from CRL distribution point structure
	/// </summary>
	internal class DistributionPointName : IAsn1Node
	{
		private AttributeTypeCollection _fullName;

		private EncodedValue _nameRelativeToCRLIssuer;

		private IAsn1Node _internalEntry;

		/// <summary>
		/// Returns the first QR.O entry of the full name. Returns null when the full name is
		/// absent, for example when the relative form was decoded.
		/// </summary>
		public string Uri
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

		internal DistinguishedName DirectoryName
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

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int context)
		{
			BerDecoder.CheckType(Asn1Type.Tagged, type, constructed);
			// Tag [0] is the full name, decoded as a SEQUENCE. Tag [1] is the relative name,
			// decoded as a SET. Any other tag throws.
			switch (context)
			{
				case 65536:
					_internalEntry = (_fullName = new AttributeTypeCollection());
					type = Asn1Type.Sequence;
					break;
				case 65537:
					_internalEntry = (_nameRelativeToCRLIssuer = new EncodedValue());
					type = Asn1Type.Set;
					break;
				default:
					throw new System.Exception();
			}
			_internalEntry.LoadHeader(type, constructed, context);
		}

		/// <summary>
		/// GetChild, LoadContents and EndLoading forward to the chosen alternative. LoadHeader must run first, or _internalEntry is
		/// null.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int context)
		{
			return _internalEntry.GetChild(type, constructed, context);
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
			_internalEntry.LoadContents(buffer, offset, count);
		}

		void IAsn1Node.EndLoading()
		{
			_internalEntry.EndLoading();
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			// The full name takes precedence as [0]. Otherwise the relative name is written as
			// [1].
			if (_fullName != null)
			{
				encoder.WriteTagged(0, false, DerEncoder.Encode(_fullName));
				return;
			}
			encoder.WriteTagged(1, false, DerEncoder.Encode(_nameRelativeToCRLIssuer));
		}
	}
}
