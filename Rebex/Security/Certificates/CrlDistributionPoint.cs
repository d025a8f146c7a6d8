using System.Runtime.InteropServices;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a CRL distribution point which can be given as an attribute value to identify a new CRL distribution point.
	/// </summary>
	[ComVisible(false)]
	public class CrlDistributionPoint : IAsn1Node
	{
		private DistributionPointName _distributionPointName;

		private EncodedValue _reasonFlags;

		private EncodedValue _cRLIssuer;

		/// <summary>
		/// Used by the collection while decoding. The fields are filled later through GetChild.
		/// </summary>
		internal CrlDistributionPoint()
		{
		}

		/// <overloads>
		/// Initializes a new instance of the <b>CrlDistributionPoint</b> class.
		/// </overloads>
		/// <summary>
		/// Initializes a new instance of the <b>CrlDistributionPoint</b> class.
		/// </summary>
		/// <param name="url">The URL of the distribution point.</param>
		public CrlDistributionPoint(string url)
		{
			// A point created from a URL holds only a full name. Reason flags and issuer stay
			// null.
			this._distributionPointName = new DistributionPointName();
			this._distributionPointName.Uri = url;
		}

		/// <summary>
		/// Gets the URL of the distribution point.
		/// </summary>
		public string Url
		{
			get
			{
				// Null when no name was set or decoded.
				if (this._distributionPointName == null)
				{
					return null;
				}
				return this._distributionPointName.Uri;
			}
		}

		internal DistinguishedName DirectoryName
		{
			get
			{
				if (this._distributionPointName == null)
				{
					return null;
				}
				return this._distributionPointName.DirectoryName;
			}
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int context)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int context)
		{
			int num = context;
			// Context 65536, 65537 and 65538 correspond to tags [0], [1] and [2]. Each one creates
			// its field and wraps it with that tag number. Other tags return null.
			switch (num)
			{
				case 65536:
					this._distributionPointName = new DistributionPointName();
					return new ExplicitTaggedNode(this._distributionPointName, 0);

				case 65537:
					_reasonFlags = new EncodedValue();
					return new ExplicitTaggedNode(_reasonFlags, 1);

				case 65538:
					_cRLIssuer = new EncodedValue();
					return new ExplicitTaggedNode(_cRLIssuer, 2);

				default:
					return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
            // Only the name is written, as tag [0].
            DerEncoder target = encoder;
            var items = new IAsn1Node[] { new ExplicitTaggedNode(_distributionPointName, 0) };
            target.WriteSequence(items);
		}
    }
}
