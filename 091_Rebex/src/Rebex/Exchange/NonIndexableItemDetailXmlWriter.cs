using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes one non-indexable item: optional ItemId, error data, index state, sort value, attempt
	/// count, optional last attempt time and extra info.
	/// </summary>
	internal class NonIndexableItemDetailXmlWriter : TPC<OTY>
	{
		private ZPC itemIdWriter;
		public NonIndexableItemDetailXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static NonIndexableItemDetailXmlWriter YE(string elementName, string xmlNamespace)
		{
		NonIndexableItemDetailXmlWriter instance=VE.T<NonIndexableItemDetailXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new NonIndexableItemDetailXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, OTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// A null ItemId omits the ItemId element; the remaining children are still written.
		if(value.D!=null) {
		itemIdWriter=ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
		itemIdWriter.WE(writer, value.D);
		}
		// These children have no Specified flags, so they are always passed to ValueWriter.
		ValueWriter.Write(writer, value.C, "ErrorCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.O, "ErrorDescription", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.A, "IsPartiallyIndexed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.T, "IsPermanentFailure", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.J, "SortValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.R, "AttemptCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// LastAttemptTime is written only when its Specified flag is set, so an unset flag leaves
		// it out whatever value it holds.
		if(value.U) {
		ValueWriter.Write(writer, value.Q, "LastAttemptTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// AdditionalInfo comes last, after the optional time.
		ValueWriter.Write(writer, value.L, "AdditionalInfo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
