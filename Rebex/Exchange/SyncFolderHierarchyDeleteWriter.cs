namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class SyncFolderHierarchyDeleteWriter : XmlObjectWriter<SyncFolderHierarchyDelete>
	{
		/// <summary>
		/// Gets or sets FolderId node.
		/// </summary>
		/// <value>The node.</value>
		private FolderIdXmlWriter folderIdNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="SyncFolderHierarchyDeleteWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public SyncFolderHierarchyDeleteWriter(String name, String ns) : 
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
		public static SyncFolderHierarchyDeleteWriter GetWriter(String name, String ns)
		{
			SyncFolderHierarchyDeleteWriter node = XmlWriterCache.Find<SyncFolderHierarchyDeleteWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new SyncFolderHierarchyDeleteWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, SyncFolderHierarchyDelete element)
		{
			// If ElementName is null, the FolderId child is written directly into the caller's
			// element.
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// FolderId is optional, so an element with a null FolderId produces an empty wrapper or no
			// output.
			if ((element.FolderId != null))
			{
				// The child namespace is fixed to the types schema, whatever namespace this node
				// was created with.
				this.folderIdNode = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.folderIdNode.Write(writer, element.FolderId);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
