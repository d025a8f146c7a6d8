namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class BaseNotificationEventXmlWriter : XmlObjectWriter<BaseNotificationEvent>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BaseNotificationEventXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public BaseNotificationEventXmlWriter(String name, String ns) : 
				base(name, ns)
		{
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static BaseNotificationEventXmlWriter GetWriter(String name, String ns)
		{
			BaseNotificationEventXmlWriter node = XmlWriterCache.Find<BaseNotificationEventXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new BaseNotificationEventXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, BaseNotificationEvent element)
		{
			// If ElementName is null, the Watermark is written into the caller's element. The
			// event writers rely on this through their nameless base.
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Watermark is passed to the writer unconditionally.
			ValueWriter.Write(writer, element.Watermark, "Watermark", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
