namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An implicitly tagged element [tag] (X.690 8.14): the wrapped node's encoding with the tag in
	/// place of its universal type, which is given to the node when it is read.
	/// </summary>
	internal class GO : WW
	{
		private readonly WW _node;
		private readonly int _tag;
		private readonly Asn1Type _type;

		public GO(WW node, int tag, Asn1Type type)
		{
			_node = node;
			_tag = tag;
			_type = type;
		}

		internal int ContextIndex
		{
			get { return _tag; }
		}

		internal WW Substructure
		{
			get { return _node; }
		}

		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			_node.UK(_type, isConstructed, length);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			return _node.GK(type, isConstructed, index);
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
			_node.LK(buffer, offset, count);
		}

		void WW.NK()
		{
			_node.NK();
		}

		void WW.EK(PO encoder)
		{
			encoder.WriteTagged(_tag, false, PO.M(_node));
		}
	}
}
