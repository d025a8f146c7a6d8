namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A node of an ASN.1 value (X.690). The parser (BerDecoder) calls LoadHeader with the node's header, GetChild for each
	/// element of a constructed encoding, LoadContents with the contents of a primitive one and EndLoading at its end;
	/// the encoder (DerEncoder) calls EncodeTo to have the node write itself.
	/// </summary>
	internal interface IAsn1Node
	{
		/// <summary>
		/// The header: universal type (Asn1Type.Tagged for other classes), constructed flag and
		/// the element's index as GetChild got it (0 for the outermost value).
		/// </summary>
		void LoadHeader(Asn1Type type, bool isConstructed, int index);

		/// <summary>
		/// The node that takes the next element, or null to skip it. index counts the universal
		/// elements from 0; an element tagged [n] has index 0x10000 + n.
		/// </summary>
		IAsn1Node GetChild(Asn1Type type, bool isConstructed, int index);

		void LoadContents(byte[] buffer, int offset, int count);

		void EndLoading();

		void EncodeTo(DerEncoder encoder);
	}
}
