using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes paging by initial and final name, after the shared MaxEntriesReturned field.
	/// </summary>
	internal class ContactsViewXmlWriter : XmlObjectWriter<ContactsView>
	{
		private BasePagingXmlWriter baseWriter;
		public ContactsViewXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BasePagingXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static ContactsViewXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			ContactsViewXmlWriter instance = XmlWriterCache.Find<ContactsViewXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ContactsViewXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, ContactsView value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base writer has no element name, so its field goes inside this element and ahead
			// of the two names.
			baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.InitialName, "InitialName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.FinalName, "FinalName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
