using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes seek-to-condition paging: the shared field comes first, then BasePoint, then the optional
	/// Condition.
	/// </summary>
	internal class SeekToConditionPageViewXmlWriter : XmlObjectWriter<SeekToConditionPageItemView>
	{
		private BasePagingXmlWriter baseWriter;
		private RestrictionXmlWriter conditionWriter;
		public SeekToConditionPageViewXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BasePagingXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static SeekToConditionPageViewXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			SeekToConditionPageViewXmlWriter instance = XmlWriterCache.Find<SeekToConditionPageViewXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SeekToConditionPageViewXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, SeekToConditionPageItemView value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// BasePoint is always written. Condition is written only when Condition is not null.
			ValueWriter.Write(writer, (System.Enum)value.BasePoint, "BasePoint", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.Condition != null)
			{
				conditionWriter = RestrictionXmlWriter.GetWriter("Condition", "http://schemas.microsoft.com/exchange/services/2006/types");
				conditionWriter.WriteObject(writer, value.Condition);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
