using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Base request writer: the request type adds no fields, so it only opens and closes the
	/// element.
	/// </summary>
	internal class BaseRequestXmlWriter : XmlObjectWriter
	{
		public BaseRequestXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static BaseRequestXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			BaseRequestXmlWriter instance = XmlWriterCache.Find<BaseRequestXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BaseRequestXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public void Write(XmlWriter writer, BaseRequest value)
		{
			// With a null element name, as used by the derived writers, this writes nothing.
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
