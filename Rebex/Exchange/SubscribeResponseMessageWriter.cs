namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class SubscribeResponseMessageWriter : XmlObjectWriter<SubscribeResponseMessage>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private ResponseMessageXmlWriter baseNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="SubscribeResponseMessageWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public SubscribeResponseMessageWriter(String name, String ns) : 
				base(name, ns)
		{
			// The shared response content comes first, and SubscriptionId and Watermark follow it.
			this.baseNode = ResponseMessageXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static SubscribeResponseMessageWriter GetWriter(String name, String ns)
		{
			SubscribeResponseMessageWriter node = XmlWriterCache.Find<SubscribeResponseMessageWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new SubscribeResponseMessageWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, SubscribeResponseMessage element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// Both values are written in the messages namespace, unlike the Watermark inside
			// events, which uses the types namespace.
			ValueWriter.Write(writer, element.SubscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, element.Watermark, "Watermark", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
