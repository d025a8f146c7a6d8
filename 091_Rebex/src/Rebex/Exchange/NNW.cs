using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with two guids and a grouping setting.
	/// </summary>
	internal class NNW : XmlObjectWriter<PZY>
	{
		private TNW baseWriter;
		public NNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static NNW YE(string elementName, string xmlNamespace)
		{
			NNW instance = XmlWriterCache.Find<NNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new NNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, PZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// The element name is spelled "DailPlanGuid" here and must stay as written to match
			// what is sent.
			ValueWriter.Write(writer, value.R, "DailPlanGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Q, "GatewayGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, (System.Enum)value.U, "GroupRecordsBy", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
