using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes paging by initial and final name, after the shared MaxEntriesReturned field.
	/// </summary>
	internal class MLW : XmlObjectWriter<AZY>
	{
		private XLW baseWriter;
		public MLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = XLW.YE(null, xmlNamespace);
		}
		public static MLW YE(string elementName, string xmlNamespace)
		{
			MLW instance = XmlWriterCache.Find<MLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new MLW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, AZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base writer has no element name, so its field goes inside this element and ahead
			// of the two names.
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.O, "InitialName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.A, "FinalName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
