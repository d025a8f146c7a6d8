namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An implicitly tagged element [tag] (X.690 8.14): the wrapped node's encoding with the tag in
	/// place of its universal type, which is given to the node when it is read.
	/// </summary>
	internal class ImplicitTaggedNode : IAsn1Node
	{
		private readonly IAsn1Node _node;
		private readonly int _tag;
		private readonly Asn1Type _type;

		public ImplicitTaggedNode(IAsn1Node node, int tag, Asn1Type type)
		{
			_node = node;
			_tag = tag;
			_type = type;
		}

		internal int ContextIndex
		{
			get { return _tag; }
		}

		internal IAsn1Node Substructure
		{
			get { return _node; }
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			_node.LoadHeader(_type, isConstructed, length);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			return _node.GetChild(type, isConstructed, index);
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
			_node.LoadContents(buffer, offset, count);
		}

		void IAsn1Node.EndLoading()
		{
			_node.EndLoading();
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteTagged(_tag, false, DerEncoder.Encode(_node));
		}
	}
}
