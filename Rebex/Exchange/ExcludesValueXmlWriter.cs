namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class ExcludesValueXmlWriter : XmlObjectWriter<ExcludesValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExcludesValueXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public ExcludesValueXmlWriter(String name, String ns) : 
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
		public static ExcludesValueXmlWriter GetWriter(String name, String ns)
		{
			ExcludesValueXmlWriter node = XmlWriterCache.Find<ExcludesValueXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new ExcludesValueXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, ExcludesValue element)
		{
			// With a null ElementName, only the Value child is written, with no wrapper.
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Value is always passed to the writer, whether or not Value is set. What happens when Value
			// is null depends on ValueWriter.C.
			ValueWriter.Write(writer, element.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
