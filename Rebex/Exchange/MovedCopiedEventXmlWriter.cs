namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class MovedCopiedEventXmlWriter : XmlObjectWriter<MovedCopiedEvent>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private BaseObjectChangedEventXmlWriter baseNode;
		/// <summary>
		/// Gets or sets OldItemId node.
		/// </summary>
		/// <value>The node.</value>
		private ItemIdXmlWriter oldItemIdNode;
		/// <summary>
		/// Gets or sets OldFolderId node.
		/// </summary>
		/// <value>The node.</value>
		private FolderIdXmlWriter oldFolderIdNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="MovedCopiedEventXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public MovedCopiedEventXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// The whole item event content is written first, and the old ids are added after it.
			this.baseNode = BaseObjectChangedEventXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static MovedCopiedEventXmlWriter GetWriter(String name, String ns)
		{
			MovedCopiedEventXmlWriter node = XmlWriterCache.Find<MovedCopiedEventXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new MovedCopiedEventXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, MovedCopiedEvent element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// OldItem holds either the old item id or the old folder id. The type is matched exactly and
			// nothing is written for other types.
			if ((element.OldItem != null))
			{
				if ((element.OldItem.GetType() == typeof(ItemId)))
				{
					this.oldItemIdNode = ItemIdXmlWriter.GetWriter("OldItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.oldItemIdNode.Write(writer, ((ItemId)(element.OldItem)));
				}
				if ((element.OldItem.GetType() == typeof(FolderId)))
				{
					this.oldFolderIdNode = FolderIdXmlWriter.GetWriter("OldFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.oldFolderIdNode.Write(writer, ((FolderId)(element.OldItem)));
				}
			}
			// OldParentFolderId reuses the folder id writer and replaces the node held in
			// oldFolderIdNode.
			if ((element.OldParentFolderId != null))
			{
				this.oldFolderIdNode = FolderIdXmlWriter.GetWriter("OldParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.oldFolderIdNode.Write(writer, element.OldParentFolderId);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
