namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class GetStreamingEventsResponseMessageXmlWriter : XmlObjectWriter<GetStreamingEventsResponseMessage>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private ResponseMessageXmlWriter baseNode;
		/// <summary>
		/// Gets or sets Notifications node.
		/// </summary>
		/// <value>The node.</value>
		private NotificationXmlWriter notificationNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="GetStreamingEventsResponseMessageXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public GetStreamingEventsResponseMessageXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// The shared response content is written before the notification list.
			this.baseNode = ResponseMessageXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static GetStreamingEventsResponseMessageXmlWriter GetWriter(String name, String ns)
		{
			GetStreamingEventsResponseMessageXmlWriter node = XmlWriterCache.Find<GetStreamingEventsResponseMessageXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new GetStreamingEventsResponseMessageXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, GetStreamingEventsResponseMessage element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// If Notifications is null, no Notifications element is written. An empty array writes an empty
			// wrapper.
			if ((element.Notifications != null))
			{
				// The prefix is fixed to "m" here instead of being taken from the namespace lookup
				// used for other start tags.
				writer.WriteStartElement("m", "Notifications", "http://schemas.microsoft.com/exchange/services/2006/messages");
				Notification[] notifications = element.Notifications;
				for (int i = 0; (i < notifications.Length); i = (i + 1))
				{
					Notification notification = notifications[i];
					// Each notification is written in the types namespace, which differs from the
					// messages namespace used by the single-notification replies.
					this.notificationNode = NotificationXmlWriter.GetWriter("Notification", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.notificationNode.Write(writer, notification);
				}
				writer.WriteEndElement();
			}
			// If ErrorSubscriptionIds is null, the error id wrapper is omitted. An empty array writes an empty
			// wrapper.
			if ((element.ErrorSubscriptionIds != null))
			{
				writer.WriteStartElement("m", "ErrorSubscriptionIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				string[] subscriptionIds = element.ErrorSubscriptionIds;
				for (int i = 0; (i < subscriptionIds.Length); i = (i + 1))
				{
					string subscriptionId = subscriptionIds[i];
					ValueWriter.Write(writer, subscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				writer.WriteEndElement();
			}
			// ConnectionStatusSpecified is the flag that controls ConnectionStatus. If ConnectionStatusSpecified is false, ConnectionStatus is not written.
			if (element.ConnectionStatusSpecified)
			{
				ValueWriter.Write(writer, element.ConnectionStatus, "ConnectionStatus", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
