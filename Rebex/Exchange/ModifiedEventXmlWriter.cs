namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class ModifiedEventXmlWriter : XmlObjectWriter<ModifiedEvent>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private BaseObjectChangedEventXmlWriter baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModifiedEventXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public ModifiedEventXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// A modified event is an item event with an optional unread count appended.
			this.baseNode = BaseObjectChangedEventXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static ModifiedEventXmlWriter GetWriter(String name, String ns)
		{
			ModifiedEventXmlWriter node = XmlWriterCache.Find<ModifiedEventXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new ModifiedEventXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, ModifiedEvent element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// UnreadCountSpecified is the flag that controls UnreadCount. If UnreadCountSpecified is false, UnreadCount is not written at all.
			if (element.UnreadCountSpecified)
			{
				ValueWriter.Write(writer, element.UnreadCount, "UnreadCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
