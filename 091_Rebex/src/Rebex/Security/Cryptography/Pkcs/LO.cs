using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An explicitly tagged element [tag] (X.690 8.14): a constructed element around the encoding
	/// of the wrapped node.
	/// </summary>
	internal class LO : WW
	{
		private readonly WW _node;
		private readonly int _tag;

		public LO(WW node, int tag)
		{
			_node = node;
			_tag = tag;
		}

		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			if (type != Asn1Type.Tagged || !isConstructed)
				throw new CryptographicException("Explicitly tagged ASN.1 element expected.");
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			return _node;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO encoder)
		{
			encoder.WriteTagged(_tag, true, PO.M(_node));
		}
	}
}
