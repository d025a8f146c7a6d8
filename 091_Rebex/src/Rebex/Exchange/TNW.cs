using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Base request writer: the request type adds no fields, so it only opens and closes the
	/// element.
	/// </summary>
	internal class TNW : APC
	{
		public TNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static TNW YE(string elementName, string xmlNamespace)
		{
			TNW instance = XmlWriterCache.Find<TNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new TNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public void WE(XmlWriter writer, IDY value)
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
