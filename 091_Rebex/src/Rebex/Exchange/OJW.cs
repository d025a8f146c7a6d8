namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class OJW : XmlObjectWriter<KUY>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private WJW baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="OJW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public OJW(String name, String ns) : 
				base(name, ns)
		{
			// A modified event is an item event with an optional unread count appended.
			this.baseNode = WJW.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static OJW YE(String name, String ns)
		{
			OJW node = XmlWriterCache.Find<OJW>(ns + "/" + name);
			if (node == null)
			{
				node = new OJW(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, KUY element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, ((RUY)(element)));
			// Q is the flag that controls UnreadCount. If Q is false, R is not written at all.
			if (element.Q)
			{
				ValueWriter.Write(writer, element.R, "UnreadCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
