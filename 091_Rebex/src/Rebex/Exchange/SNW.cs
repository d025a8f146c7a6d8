using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that carries optional CDRData.
	/// </summary>
	internal class SNW : XmlObjectWriter<BZY>
	{
		private TNW baseWriter;
		private UIC cdrDataWriter;
		public SNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static SNW YE(string elementName, string xmlNamespace)
		{
			SNW instance = XmlWriterCache.Find<SNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, BZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// A null OC writes no CDRData, so the element can end up empty.
			if (value.OC != null)
			{
				cdrDataWriter = UIC.YE("CDRData", "http://schemas.microsoft.com/exchange/services/2006/messages");
				cdrDataWriter.Write(writer, value.OC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
