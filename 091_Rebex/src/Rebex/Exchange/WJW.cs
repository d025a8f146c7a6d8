namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class WJW : XmlObjectWriter<RUY>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private CJW baseNode;
		/// <summary>
		/// Gets or sets ItemId node.
		/// </summary>
		/// <value>The node.</value>
		private ItemIdXmlWriter itemIdNode;
		/// <summary>
		/// Gets or sets FolderId node.
		/// </summary>
		/// <value>The node.</value>
		private HBC folderIdNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="WJW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public WJW(String name, String ns) : 
				base(name, ns)
		{
			// The nameless status writer adds Watermark first, so every item event begins with it.
			this.baseNode = CJW.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static WJW YE(String name, String ns)
		{
			WJW node = XmlWriterCache.Find<WJW>(ns + "/" + name);
			if (node == null)
			{
				node = new WJW(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, RUY element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Watermark, then TimeStamp, then the item or folder id, then ParentFolderId, in that
			// order.
			this.baseNode.Write(writer, ((JUY)(element)));
			ValueWriter.Write(writer, element.C, "TimeStamp", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if ((element.O != null))
			{
				// O is either an item id or a folder id, matched by exact type. Any other type
				// writes neither.
				if ((element.O.GetType() == typeof(MXW)))
				{
					this.itemIdNode = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.itemIdNode.Write(writer, ((MXW)(element.O)));
				}
				if ((element.O.GetType() == typeof(MDY)))
				{
					this.folderIdNode = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.folderIdNode.Write(writer, ((MDY)(element.O)));
				}
			}
			// ParentFolderId uses the folder id writer under a different tag name. The field is
			// overwritten in the same way as for FolderId.
			if ((element.A != null))
			{
				this.folderIdNode = HBC.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.folderIdNode.Write(writer, element.A);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
