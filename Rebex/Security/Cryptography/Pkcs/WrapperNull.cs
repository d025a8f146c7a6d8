namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// No-op implementation of the <see cref="IWrapperNodeFormatter"/> interface.
	/// </summary>
	internal sealed class WrapperNull : IAsn1Node
	{
		/// <summary>
		/// The constructor is private, so the shared Null instance is the only one.
		/// </summary>
		private WrapperNull()
		{
		}

		/// <summary>
		/// A reference instance of no-op formatter.
		/// </summary>
		public static readonly WrapperNull Null = new WrapperNull();

		/// <summary>
		/// Processes event about starting the ASN.1 node.
		/// </summary>
		/// <param name="type">Type of the node.</param>
		/// <param name="constructed">Determines whether the current node is constructed.</param>
		/// <param name="length">ASN.1 length.</param>
		public void LoadHeader(Asn1Type type, bool constructed, int length)
		{
		}

		/// <summary>
		/// Gets the child node formatter when the current node is constructed.
		/// </summary>
		/// <param name="type">Type of the node.</param>
		/// <param name="constructed">Determines whether the current node is constructed.</param>
		/// <param name="length">ASN.1 length.</param>
		public IAsn1Node GetChild(Asn1Type type, bool constructed, int length)
		{
			// Returning itself means every nested node, however deep, is discarded by this same
			// instance.
			return this;
		}

		/// <summary>
		/// Writes data to the node.
		/// </summary>
		/// <param name="buffer">Buffer holding the data.</param>
		/// <param name="offset">Offset into the buffer where the logical portion begins.</param>
		/// <param name="length">Number of bytes to be written from buffer at the specified offset.</param>
		public void LoadContents(byte[] buffer, int offset, int length)
		{
		}

		/// <summary>
		/// Processes closing the ASN.1 node.
		/// </summary>
		public void EndLoading()
		{
		}

		/// <summary>
		/// Appends nothing, so a node handled by this formatter leaves no bytes in the encoder's
		/// output.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
		}
	}
}
