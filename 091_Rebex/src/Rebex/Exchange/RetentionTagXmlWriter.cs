using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a RetentionTag as an element whose IsExplicit is an attribute and whose value is the
	/// element's text.
	/// </summary>
	internal class RetentionTagXmlWriter : TPC<XAY>
	{
		public RetentionTagXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static RetentionTagXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		RetentionTagXmlWriter instance=VE.T<RetentionTagXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new RetentionTagXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, XAY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// The attribute must be written before the content, since an XmlWriter cannot add
		// attributes once text has been written.
		ValueWriter.Write(writer, value.D, "IsExplicit", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
		// Value becomes the element text rather than a child element.
		ValueWriter.WriteContent(writer, value.C);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
