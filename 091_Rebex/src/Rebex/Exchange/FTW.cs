namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class FTW : XmlObjectWriter<Or>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private JTW baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="FTW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public FTW(String name, String ns) : 
				base(name, ns)
		{
			// Or delegates all of its content to the nameless JTW writer, and this class
			// contributes only the tag.
			this.baseNode = JTW.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static FTW YE(String name, String ns)
		{
			FTW node = XmlWriterCache.Find<FTW>(ns + "/" + name);
			if (node == null)
			{
				node = new FTW(name, ns);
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
			this.baseNode.WE(writer, element);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
