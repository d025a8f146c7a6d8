namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class IsLessThanXmlWriter : XmlObjectWriter<IsLessThan>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private TwoOperandExpressionXmlWriter baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="IsLessThanXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public IsLessThanXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// The nameless base writer supplies the field and the operand, and this class adds
			// only its tag.
			this.baseNode = TwoOperandExpressionXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static IsLessThanXmlWriter GetWriter(String name, String ns)
		{
			IsLessThanXmlWriter node = XmlWriterCache.Find<IsLessThanXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new IsLessThanXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, IsLessThan element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// All the content comes from the shared comparison writer, so any change to it affects
			// every comparison operator.
			this.baseNode.Write(writer, element);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
