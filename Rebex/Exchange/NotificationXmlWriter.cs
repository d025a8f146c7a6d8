namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class NotificationXmlWriter : XmlObjectWriter<Notification>
	{
		/// <summary>
		/// Gets or sets CopiedEvent and MovedEvent node.
		/// </summary>
		/// <value>The node.</value>
		private MovedCopiedEventXmlWriter movedOrCopiedEventNode;
		/// <summary>
		/// Gets or sets CreatedEvent, DeletedEvent, FreeBusyChangedEvent and NewMailEvent node.
		/// </summary>
		/// <value>The node.</value>
		private BaseObjectChangedEventXmlWriter itemEventNode;
		/// <summary>
		/// Gets or sets StatusEvent node.
		/// </summary>
		/// <value>The node.</value>
		private BaseNotificationEventXmlWriter statusEventNode;
		/// <summary>
		/// Gets or sets ModifiedEvent node.
		/// </summary>
		/// <value>The node.</value>
		private ModifiedEventXmlWriter modifiedEventNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public NotificationXmlWriter(String name, String ns) : 
				base(name, ns)
		{
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static NotificationXmlWriter GetWriter(String name, String ns)
		{
			NotificationXmlWriter node = XmlWriterCache.Find<NotificationXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new NotificationXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, Notification element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// SubscriptionId and PreviousWatermark are always passed to the writer, whether or not
			// their values are set.
			ValueWriter.Write(writer, element.SubscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, element.PreviousWatermark, "PreviousWatermark", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// MoreEventsSpecified is the flag that controls MoreEvents. If MoreEventsSpecified is false, MoreEvents is not written at all.
			if (element.MoreEventsSpecified)
			{
				ValueWriter.Write(writer, element.MoreEvents, "MoreEvents", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// Items holds the events and ItemsElementName holds the name of each one, matched by index.
			if ((element.Items != null))
			{
				// The two arrays must have the same length. For example, 3 events with 2 names
				// throws before anything is written for the events.
				if ((element.Items.Length != element.ItemsElementName.Length))
				{
					throw new System.InvalidOperationException("Element and its metadata element have different lengths.");
				}
				// The events are written in array order, and each one must match the type its name
				// requires. A mismatch throws, which can happen partway through after earlier
				// events have already been written.
				for (int i = 0; (i < element.Items.Length); i = (i + 1))
				{
					// A name that is not listed in this switch writes nothing for that event and
					// does not throw.
					switch (element.ItemsElementName[i])
					{
						// Copied and moved events share one writer and differ only by their tag
						// name.
						case ItemsChoiceType.CopiedEvent:
							if ((element.Items[i] is MovedCopiedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.movedOrCopiedEventNode = MovedCopiedEventXmlWriter.GetWriter("CopiedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.movedOrCopiedEventNode.Write(writer, ((MovedCopiedEvent)(element.Items[i])));
							break;
						// Created, deleted, free-busy-changed and new-mail events share one
						// writer, and the tag name is chosen by the case.
						case ItemsChoiceType.CreatedEvent:
							if ((element.Items[i] is BaseObjectChangedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = BaseObjectChangedEventXmlWriter.GetWriter("CreatedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((BaseObjectChangedEvent)(element.Items[i])));
							break;
						case ItemsChoiceType.DeletedEvent:
							if ((element.Items[i] is BaseObjectChangedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = BaseObjectChangedEventXmlWriter.GetWriter("DeletedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((BaseObjectChangedEvent)(element.Items[i])));
							break;
						case ItemsChoiceType.FreeBusyChangedEvent:
							if ((element.Items[i] is BaseObjectChangedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = BaseObjectChangedEventXmlWriter.GetWriter("FreeBusyChangedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((BaseObjectChangedEvent)(element.Items[i])));
							break;
						case ItemsChoiceType.ModifiedEvent:
							if ((element.Items[i] is ModifiedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.modifiedEventNode = ModifiedEventXmlWriter.GetWriter("ModifiedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.modifiedEventNode.Write(writer, ((ModifiedEvent)(element.Items[i])));
							break;
						case ItemsChoiceType.MovedEvent:
							if ((element.Items[i] is MovedCopiedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.movedOrCopiedEventNode = MovedCopiedEventXmlWriter.GetWriter("MovedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.movedOrCopiedEventNode.Write(writer, ((MovedCopiedEvent)(element.Items[i])));
							break;
						case ItemsChoiceType.NewMailEvent:
							if ((element.Items[i] is BaseObjectChangedEvent == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = BaseObjectChangedEventXmlWriter.GetWriter("NewMailEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((BaseObjectChangedEvent)(element.Items[i])));
							break;
						case ItemsChoiceType.StatusEvent:
							// StatusEvent only rejects null. Any event type is accepted and
							// written through the status writer.
							if ((element.Items[i] == null))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.statusEventNode = BaseNotificationEventXmlWriter.GetWriter("StatusEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.statusEventNode.Write(writer, element.Items[i]);
							break;
					}
				}
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
