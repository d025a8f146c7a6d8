using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An explicitly tagged element [tag] (X.690 8.14): a constructed element around the encoding
	/// of the wrapped node.
	/// </summary>
	internal class ExplicitTaggedNode : IAsn1Node
	{
		private readonly IAsn1Node _node;
		private readonly int _tag;

		public ExplicitTaggedNode(IAsn1Node node, int tag)
		{
			_node = node;
			_tag = tag;
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			if (type != Asn1Type.Tagged || !isConstructed)
				throw new CryptographicException("Explicitly tagged ASN.1 element expected.");
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			return _node;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteTagged(_tag, true, DerEncoder.Encode(_node));
		}
	}
}
