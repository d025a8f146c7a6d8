using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a query with optional date bounds, paging, the user DN and a filter.
	/// </summary>
	internal class ENW : XmlObjectWriter<IZY>
	{
		private TNW baseWriter;
		public ENW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static ENW YE(string elementName, string xmlNamespace)
		{
			ENW instance = XmlWriterCache.Find<ENW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ENW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, IZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// Each flag guards its value, so a time or count is written only when its flag is
			// true, even if the value is zero.
			if (value.N)
			{
				ValueWriter.Write(writer, value.L, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.Z)
			{
				ValueWriter.Write(writer, value.V, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.B)
			{
				ValueWriter.Write(writer, value.I, "Offset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.DC)
			{
				ValueWriter.Write(writer, value.M, "NumberOfRecords", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			// The user DN and FilterBy have no flag and are always passed to ValueWriter.
			ValueWriter.Write(writer, value.WC, "UserLegacyExchangeDN", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, (System.Enum)value.YC, "FilterBy", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
