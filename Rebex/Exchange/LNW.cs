/*
 * Writes an HZY value as XML. It opens an optional wrapper element, passes the body to a base
 * request writer bound to the same namespace, and closes the wrapper.
 */
using System.Xml;
namespace Rebex.Exchange
{
	internal class LNW : XmlObjectWriter<HZY>
	{
		private BaseRequestXmlWriter baseWriter;
		public LNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static LNW GetWriter(string elementName, string xmlNamespace)
		{
			// The cache is searched under the namespace, a slash, and the element name. On a miss,
			// a new writer is built and added to the cache.
			LNW instance = XmlWriterCache.Find<LNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new LNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, HZY value)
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
