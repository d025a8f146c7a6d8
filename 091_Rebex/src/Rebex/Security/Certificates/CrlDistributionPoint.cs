using System.Runtime.InteropServices;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a CRL distribution point which can be given as an attribute value to identify a new CRL distribution point.
	/// </summary>
	[ComVisible(false)]
	public class CrlDistributionPoint : WW
	{
		private HT _distributionPointName;

		private EO _reasonFlags;

		private EO _cRLIssuer;

		/// <summary>
		/// Used by the collection while decoding. The fields are filled later through GK.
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
			this._distributionPointName = new HT();
			this._distributionPointName.ZN = url;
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
				return this._distributionPointName.ZN;
			}
		}

		internal DistinguishedName VN
		{
			get
			{
				if (this._distributionPointName == null)
				{
					return null;
				}
				return this._distributionPointName.VN;
			}
		}

		void WW.UK(Asn1Type type, bool constructed, int context)
		{
			HO.IT(Asn1Type.Sequence, type, constructed);
		}

		WW WW.GK(Asn1Type type, bool constructed, int context)
		{
			int num = context;
			// Context 65536, 65537 and 65538 correspond to tags [0], [1] and [2]. Each one creates
			// its field and wraps it with that tag number. Other tags return null.
			switch (num)
			{
				case 65536:
					this._distributionPointName = new HT();
					return new LO(this._distributionPointName, 0);

				case 65537:
					_reasonFlags = new EO();
					return new LO(_reasonFlags, 1);

				case 65538:
					_cRLIssuer = new EO();
					return new LO(_cRLIssuer, 2);

				default:
					return null;
			}
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO encoder)
		{
            // Only the name is written, as tag [0].
            PO target = encoder;
            var items = new WW[] { new LO(_distributionPointName, 0) };
            target.U(items);
		}
    }
}
