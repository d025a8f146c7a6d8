using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that has only a Timeout in the messages namespace.
	/// </summary>
	internal class JNW : XmlObjectWriter<LZY>
	{
		private TNW baseWriter;
		public JNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static JNW YE(string elementName, string xmlNamespace)
		{
			JNW instance = XmlWriterCache.Find<JNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new JNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, LZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// The base writes no fields, so Timeout is the first child element.
			ValueWriter.Write(writer, value.D, "Timeout", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
