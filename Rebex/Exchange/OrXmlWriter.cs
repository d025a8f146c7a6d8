namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class OrXmlWriter : XmlObjectWriter<Or>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private MultipleOperandExpressionXmlWriter baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="OrXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public OrXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// Or delegates all of its content to the nameless MultipleOperandExpressionXmlWriter, and this class
			// contributes only the tag.
			this.baseNode = MultipleOperandExpressionXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static OrXmlWriter GetWriter(String name, String ns)
		{
			OrXmlWriter node = XmlWriterCache.Find<OrXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new OrXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, Or element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// The element is passed through unchanged. Its operands are written by the base
			// writer, not here.
			this.baseNode.Write(writer, element);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
