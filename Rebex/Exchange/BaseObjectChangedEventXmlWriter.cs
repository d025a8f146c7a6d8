namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class BaseObjectChangedEventXmlWriter : XmlObjectWriter<BaseObjectChangedEvent>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private BaseNotificationEventXmlWriter baseNode;
		/// <summary>
		/// Gets or sets ItemId node.
		/// </summary>
		/// <value>The node.</value>
		private ItemIdXmlWriter itemIdNode;
		/// <summary>
		/// Gets or sets FolderId node.
		/// </summary>
		/// <value>The node.</value>
		private FolderIdXmlWriter folderIdNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseObjectChangedEventXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public BaseObjectChangedEventXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// The nameless status writer adds Watermark first, so every item event begins with it.
			this.baseNode = BaseNotificationEventXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static BaseObjectChangedEventXmlWriter GetWriter(String name, String ns)
		{
			BaseObjectChangedEventXmlWriter node = XmlWriterCache.Find<BaseObjectChangedEventXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new BaseObjectChangedEventXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, BaseObjectChangedEvent element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Watermark, then TimeStamp, then the item or folder id, then ParentFolderId, in that
			// order.
			this.baseNode.Write(writer, element);
			ValueWriter.Write(writer, element.TimeStamp, "TimeStamp", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if ((element.Item != null))
			{
				// Item is either an item id or a folder id, matched by exact type. Any other type
				// writes neither.
				if ((element.Item.GetType() == typeof(ItemId)))
				{
					this.itemIdNode = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.itemIdNode.Write(writer, ((ItemId)(element.Item)));
				}
				if ((element.Item.GetType() == typeof(FolderId)))
				{
					this.folderIdNode = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.folderIdNode.Write(writer, ((FolderId)(element.Item)));
				}
			}
			// ParentFolderId uses the folder id writer under a different tag name. The field is
			// overwritten in the same way as for FolderId.
			if ((element.ParentFolderId != null))
			{
				this.folderIdNode = FolderIdXmlWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.folderIdNode.Write(writer, element.ParentFolderId);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
