namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class SendNotificationResponseMessageWriter : XmlObjectWriter<SendNotificationResponseMessage>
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
		/// Initializes a new instance of the <see cref="SendNotificationResponseMessageWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public SendNotificationResponseMessageWriter(String name, String ns) : 
				base(name, ns)
		{
			// The nameless base writer emits the shared response content before the notification.
			this.baseNode = ResponseMessageXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static SendNotificationResponseMessageWriter GetWriter(String name, String ns)
		{
			SendNotificationResponseMessageWriter node = XmlWriterCache.Find<SendNotificationResponseMessageWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new SendNotificationResponseMessageWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, SendNotificationResponseMessage element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// The cast selects the base writer's overload for the common response fields.
			this.baseNode.Write(writer, element);
			// Notification is written in the messages namespace here, and it is skipped when Notification is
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
