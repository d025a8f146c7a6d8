namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class STW : XmlObjectWriter<BKY>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private ETW baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="STW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public STW(String name, String ns) : 
				base(name, ns)
		{
			// Equality shares its whole layout with the other comparisons through the nameless
			// base writer.
			this.baseNode = ETW.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static STW YE(String name, String ns)
		{
			STW node = XmlWriterCache.Find<STW>(ns + "/" + name);
			if (node == null)
			{
				node = new STW(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, BKY element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Only the base writer's output appears inside this element, so IsEqualTo differs from
			// the other comparisons only by its tag name.
			this.baseNode.WE(writer, element);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
