namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class LTW : XmlObjectWriter<HKY>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LTW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public LTW(String name, String ns) : 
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
		public static LTW YE(String name, String ns)
		{
			LTW node = XmlWriterCache.Find<LTW>(ns + "/" + name);
			if (node == null)
			{
				node = new LTW(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, HKY element)
		{
			// With a null ElementName, only the Value child is written, with no wrapper.
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Value is always passed to the writer, whether or not D is set. What happens when D
			// is null depends on ValueWriter.C.
			ValueWriter.Write(writer, element.D, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
