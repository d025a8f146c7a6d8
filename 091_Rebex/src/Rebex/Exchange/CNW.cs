using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes indexed paging: the shared field comes first, then BasePoint, then the optional
	/// Condition.
	/// </summary>
	internal class CNW : XmlObjectWriter<JZY>
	{
		private XLW baseWriter;
		private ATW conditionWriter;
		public CNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = XLW.YE(null, xmlNamespace);
		}
		public static CNW YE(string elementName, string xmlNamespace)
		{
			CNW instance = XmlWriterCache.Find<CNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, JZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// BasePoint is always written. Condition is written only when R is not null.
			ValueWriter.Write(writer, (System.Enum)value.Q, "BasePoint", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.R != null)
			{
				conditionWriter = ATW.YE("Condition", "http://schemas.microsoft.com/exchange/services/2006/types");
				conditionWriter.WE(writer, value.R);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
