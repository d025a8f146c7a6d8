/*
 * Writes one NonIndexableItemDetail. An optional ItemId element comes first, through a cached
 * ItemIdXmlWriter. It is followed by the error code and description, the index and failure flags,
 * the sort value, the attempt count, an optional last-attempt time and the additional info.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class NonIndexableItemDetailXmlWriter : XmlObjectWriter<NonIndexableItemDetail>
	{
		/// <summary>
		/// Holds the last ItemId writer fetched from the cache during Write.
		/// </summary>
		private ItemIdXmlWriter itemIdWriter;
		public NonIndexableItemDetailXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static NonIndexableItemDetailXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		NonIndexableItemDetailXmlWriter instance=XmlWriterCache.Find<NonIndexableItemDetailXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new NonIndexableItemDetailXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		/// <summary>
		/// NonIndexableItemDetailsResultXmlWriter calls this once per entry of its Items list,
		/// under the element name NonIndexableItemDetail.
		/// </summary>
		public override void Write(XmlWriter writer, NonIndexableItemDetail value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// A null ItemId means no ItemId element, but the remaining fields are still written.
		if(value.ItemId!=null) {
		itemIdWriter=ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
		itemIdWriter.Write(writer, value.ItemId);
		}
		// These six values are passed on every call with no flag deciding whether they appear.
		ValueWriter.Write(writer, value.ErrorCode, "ErrorCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ErrorDescription, "ErrorDescription", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.IsPartiallyIndexed, "IsPartiallyIndexed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.IsPermanentFailure, "IsPermanentFailure", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.SortValue, "SortValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.AttemptCount, "AttemptCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// LastAttemptTime appears only when LastAttemptTimeSpecified is set, and then always
		// between AttemptCount and AdditionalInfo.
		if(value.LastAttemptTimeSpecified) {
		ValueWriter.Write(writer, value.LastAttemptTime, "LastAttemptTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		ValueWriter.Write(writer, value.AdditionalInfo, "AdditionalInfo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
