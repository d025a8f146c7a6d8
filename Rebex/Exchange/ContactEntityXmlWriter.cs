/*
 * Serializes a ContactEntity into XML. The fields it shares with other extracted entities are
 * written first by a shared base writer. After them come the contact's person and business names,
 * then the phone number, URL, email and postal address lists, and finally the contact string. Each
 * list gets its own wrapper element, and only when the list is not null. Writers are reused
 * through XmlWriterCache, keyed by namespace and element name.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class ContactEntityXmlWriter : XmlObjectWriter<ContactEntity>
	{
		/// <summary>
		/// Writes the inherited extracted-entity fields. It is fetched with a null element name, so
		/// it adds no element of its own.
		/// </summary>
		private ExtractedEntityXmlWriter baseWriter;
		private PhoneNumberXmlWriter phoneNumberWriter;
		public ContactEntityXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// With a null element name, the base fields go inside the element this writer opens rather
		// than into a separate wrapper.
		baseWriter=ExtractedEntityXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static ContactEntityXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		// The key is the namespace, a slash and the element name. A null name concatenates as
		// empty, so a nameless writer is keyed by the namespace and a trailing slash. On a miss a
		// new writer is built and added, so the next call with the same pair reuses it.
		ContactEntityXmlWriter instance=XmlWriterCache.Find<ContactEntityXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new ContactEntityXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, ContactEntity value)
		{
		// When ElementName is null, neither a start nor an end element is written, and the fields
		// land in whatever element the caller has open. This check and the closing one must stay
		// paired.
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Base fields go out before the contact's own, so moving this call changes the element
		// order in the output.
		baseWriter.Write(writer, value);
		ValueWriter.Write(writer, value.PersonName, "PersonName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.BusinessName, "BusinessName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// A null list writes nothing at all, while an empty list still writes an empty
		// PhoneNumbers element.
		if(value.PhoneNumbers!=null) {
		writer.WriteStartElement("t", "PhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(PhoneNumber phone in value.PhoneNumbers) {
		// The nested writer is asked for the element name Phone, so it wraps each number in its
		// own Phone element.
		phoneNumberWriter=PhoneNumberXmlWriter.GetWriter("Phone", "http://schemas.microsoft.com/exchange/services/2006/types");
		phoneNumberWriter.Write(writer, phone);
		}
		writer.WriteEndElement();
		}
		if(value.Urls!=null) {
		writer.WriteStartElement("t", "Urls", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(string url in value.Urls) {
		ValueWriter.Write(writer, url, "Url", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		writer.WriteEndElement();
		}
		if(value.EmailAddresses!=null) {
		writer.WriteStartElement("t", "EmailAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(string emailAddress in value.EmailAddresses) {
		ValueWriter.Write(writer, emailAddress, "EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		writer.WriteEndElement();
		}
		if(value.Addresses!=null) {
		writer.WriteStartElement("t", "Addresses", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(string address in value.Addresses) {
		ValueWriter.Write(writer, address, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		writer.WriteEndElement();
		}
		ValueWriter.Write(writer, value.ContactString, "ContactString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
