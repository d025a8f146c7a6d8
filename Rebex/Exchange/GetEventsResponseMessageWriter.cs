namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class GetEventsResponseMessageWriter : XmlObjectWriter<GetEventsResponseMessage>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private ResponseMessageXmlWriter baseNode;
		/// <summary>
		/// Gets or sets Notification node.
		/// </summary>
		/// <value>The node.</value>
		private NotificationXmlWriter notificationNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="GetEventsResponseMessageWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public GetEventsResponseMessageWriter(String name, String ns) : 
				base(name, ns)
		{
			// The shared response content is written before the single notification.
			this.baseNode = ResponseMessageXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static GetEventsResponseMessageWriter GetWriter(String name, String ns)
		{
			GetEventsResponseMessageWriter node = XmlWriterCache.Find<GetEventsResponseMessageWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new GetEventsResponseMessageWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, GetEventsResponseMessage element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// The notification is written in the messages namespace, and it is skipped when Notification is
			// null.
			if ((element.Notification != null))
			{
				this.notificationNode = NotificationXmlWriter.GetWriter("Notification", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.notificationNode.Write(writer, element.Notification);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
