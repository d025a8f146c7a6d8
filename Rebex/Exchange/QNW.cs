/*
 * Writes an EZY value as XML. It puts an optional element around output from a base request writer
 * for the same namespace. Instances are reused through the writer cache.
 */
using System.Xml;
namespace Rebex.Exchange
{
	internal class QNW : XmlObjectWriter<EZY>
	{
		private BaseRequestXmlWriter baseWriter;
		public QNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static QNW GetWriter(string elementName, string xmlNamespace)
		{
			// The lookup key joins namespace and element name with a slash. When nothing is found,
			// a writer is created and added.
			QNW instance = XmlWriterCache.Find<QNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new QNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, EZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
