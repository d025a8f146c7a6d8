namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class DJW : XmlObjectWriter<TUY>
	{
		/// <summary>
		/// Gets or sets CopiedEvent and MovedEvent node.
		/// </summary>
		/// <value>The node.</value>
		private YJW movedOrCopiedEventNode;
		/// <summary>
		/// Gets or sets CreatedEvent, DeletedEvent, FreeBusyChangedEvent and NewMailEvent node.
		/// </summary>
		/// <value>The node.</value>
		private WJW itemEventNode;
		/// <summary>
		/// Gets or sets StatusEvent node.
		/// </summary>
		/// <value>The node.</value>
		private CJW statusEventNode;
		/// <summary>
		/// Gets or sets ModifiedEvent node.
		/// </summary>
		/// <value>The node.</value>
		private OJW modifiedEventNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="DJW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public DJW(String name, String ns) : 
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
		public static DJW YE(String name, String ns)
		{
			DJW node = XmlWriterCache.Find<DJW>(ns + "/" + name);
			if (node == null)
			{
				node = new DJW(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, TUY element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// SubscriptionId and PreviousWatermark are always passed to the writer, whether or not
			// their values are set.
			ValueWriter.Write(writer, element.D, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, element.C, "PreviousWatermark", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A is the flag that controls MoreEvents. If A is false, O is not written at all.
			if (element.A)
			{
				ValueWriter.Write(writer, element.O, "MoreEvents", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// T holds the events and J holds the name of each one, matched by index.
			if ((element.T != null))
			{
				// The two arrays must have the same length. For example, 3 events with 2 names
				// throws before anything is written for the events.
				if ((element.T.Length != element.J.Length))
				{
					throw new System.InvalidOperationException("Element and its metadata element have different lengths.");
				}
				// The events are written in array order, and each one must match the type its name
				// requires. A mismatch throws, which can happen partway through after earlier
				// events have already been written.
				for (int i = 0; (i < element.T.Length); i = (i + 1))
				{
					// A name that is not listed in this switch writes nothing for that event and
					// does not throw.
					switch (element.J[i])
					{
						// Copied and moved events share one writer and differ only by their tag
						// name.
						case ItemsChoiceType.CopiedEvent:
							if ((element.T[i] is QUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.movedOrCopiedEventNode = YJW.YE("CopiedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.movedOrCopiedEventNode.Write(writer, ((QUY)(element.T[i])));
							break;
						// Created, deleted, free-busy-changed and new-mail events share one
						// writer, and the tag name is chosen by the case.
						case ItemsChoiceType.CreatedEvent:
							if ((element.T[i] is RUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = WJW.YE("CreatedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((RUY)(element.T[i])));
							break;
						case ItemsChoiceType.DeletedEvent:
							if ((element.T[i] is RUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = WJW.YE("DeletedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((RUY)(element.T[i])));
							break;
						case ItemsChoiceType.FreeBusyChangedEvent:
							if ((element.T[i] is RUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = WJW.YE("FreeBusyChangedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((RUY)(element.T[i])));
							break;
						case ItemsChoiceType.ModifiedEvent:
							if ((element.T[i] is KUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.modifiedEventNode = OJW.YE("ModifiedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.modifiedEventNode.Write(writer, ((KUY)(element.T[i])));
							break;
						case ItemsChoiceType.MovedEvent:
							if ((element.T[i] is QUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.movedOrCopiedEventNode = YJW.YE("MovedEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.movedOrCopiedEventNode.Write(writer, ((QUY)(element.T[i])));
							break;
						case ItemsChoiceType.NewMailEvent:
							if ((element.T[i] is RUY == false))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.itemEventNode = WJW.YE("NewMailEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.itemEventNode.Write(writer, ((RUY)(element.T[i])));
							break;
						case ItemsChoiceType.StatusEvent:
							// StatusEvent only rejects null. Any event type is accepted and
							// written through the status writer.
							if ((element.T[i] == null))
							{
								throw new System.InvalidOperationException("Element name does not match its type.");
							}
							this.statusEventNode = CJW.YE("StatusEvent", "http://schemas.microsoft.com/exchange/services/2006/types");
							this.statusEventNode.Write(writer, element.T[i]);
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
