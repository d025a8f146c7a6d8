namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A node of an ASN.1 value (X.690). The parser (HO) calls UK with the node's header, GK for each
	/// element of a constructed encoding, LK with the contents of a primitive one and NK at its end;
	/// the encoder (PO) calls EK to have the node write itself.
	/// </summary>
	internal interface WW
	{
		/// <summary>
		/// The header: universal type (Asn1Type.Tagged for other classes), constructed flag and
		/// the element's index as GK got it (0 for the outermost value).
		/// </summary>
		void UK(Asn1Type type, bool isConstructed, int index);

		/// <summary>
		/// The node that takes the next element, or null to skip it. index counts the universal
		/// elements from 0; an element tagged [n] has index 0x10000 + n.
		/// </summary>
		WW GK(Asn1Type type, bool isConstructed, int index);

		void LK(byte[] buffer, int offset, int count);

		void NK();

		void EK(PO encoder);
	}
}
