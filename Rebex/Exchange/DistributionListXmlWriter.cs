/*
 * Serializes a DistributionList. The general item fields are written first through a nameless
 * ItemXmlWriter, followed by display name, file-as, an optional contact source and the member
 * list. Members go through a cached DistributionListMemberXmlWriter, so each one becomes a Member
 * element carrying its Key attribute.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class DistributionListXmlWriter : XmlObjectWriter<DistributionList>
	{
		private ItemXmlWriter baseWriter;
		private DistributionListMemberXmlWriter memberWriter;
		public DistributionListXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A null element name makes the item fields go inside this list's element rather than into
		// a separate one.
		baseWriter=ItemXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static DistributionListXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		DistributionListXmlWriter instance=XmlWriterCache.Find<DistributionListXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new DistributionListXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, DistributionList value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// This must run first, so that the item fields precede the list-specific ones in the
		// output.
		baseWriter.Write(writer, value);
		ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.FileAs, "FileAs", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// ContactSource is left out unless ContactSourceSpecified is set.
		if(value.ContactSourceSpecified) {
		ValueWriter.Write(writer, value.ContactSource, "ContactSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// A null Members collection omits the Members wrapper, while an empty collection still
		// writes an empty one.
		if(value.Members!=null) {
		writer.WriteStartElement("t", "Members", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(DistributionListMember member in value.Members) {
		memberWriter=DistributionListMemberXmlWriter.GetWriter("Member", "http://schemas.microsoft.com/exchange/services/2006/types");
		memberWriter.Write(writer, member);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
