using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a DistributionList: the item base content, DisplayName, FileAs, optional
	/// ContactSource, then the Members list.
	/// </summary>
	internal class DistributionListXmlWriter : TPC<DTY>
	{
		private MFC baseWriter;
		private DistributionListMemberXmlWriter memberWriter;
		public DistributionListXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The item writer is fetched with a null element name so it adds its children inside this
		// element without a wrapper.
		baseWriter=MFC.YE(null, xmlNamespace);
		}
		public static DistributionListXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		DistributionListXmlWriter instance=VE.T<DistributionListXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new DistributionListXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, DTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Item fields must come before the list's own fields to keep the element order.
		baseWriter.WE(writer, value);
		ValueWriter.Write(writer, value.HJ, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.SJ, "FileAs", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// ContactSource is written only when its Specified flag is set.
		if(value.UR) {
		ValueWriter.Write(writer, value.KR, "ContactSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// Null Members omits the element; an empty list writes an empty Members element.
		if(value.KU!=null) {
		writer.WriteStartElement("t", "Members", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(CTY member in value.KU) {
		// Each member is wrapped in a Member element in the types namespace.
		memberWriter=DistributionListMemberXmlWriter.GetWriter("Member", "http://schemas.microsoft.com/exchange/services/2006/types");
		memberWriter.WE(writer, member);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
