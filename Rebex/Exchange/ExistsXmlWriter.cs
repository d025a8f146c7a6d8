namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class ExistsXmlWriter : XmlObjectWriter<Exists>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private SearchExpressionXmlWriter baseNode;
		/// <summary>
		/// Gets or sets ExtendedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToExtendedFieldWriter extendedFieldUriNode;
		/// <summary>
		/// Gets or sets FieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToUnindexedFieldWriter fieldUriNode;
		/// <summary>
		/// Gets or sets IndexedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToIndexedFieldWriter indexedFieldUriNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExistsXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public ExistsXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// The base node has a null name, so its output merges into this element.
			this.baseNode = SearchExpressionXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static ExistsXmlWriter GetWriter(String name, String ns)
		{
			ExistsXmlWriter node = XmlWriterCache.Find<ExistsXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new ExistsXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, Exists element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// Exists carries at most one field reference, and none is written when Item is null.
			if ((element.Item != null))
			{
				// The types are compared exactly, so subclasses of these field types write
				// nothing.
				if ((element.Item.GetType() == typeof(PathToExtendedField)))
				{
					this.extendedFieldUriNode = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extendedFieldUriNode.Write(writer, ((PathToExtendedField)(element.Item)));
				}
				if ((element.Item.GetType() == typeof(PathToUnindexedField)))
				{
					this.fieldUriNode = PathToUnindexedFieldWriter.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.fieldUriNode.Write(writer, ((PathToUnindexedField)(element.Item)));
				}
				if ((element.Item.GetType() == typeof(PathToIndexedField)))
				{
					this.indexedFieldUriNode = PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.indexedFieldUriNode.Write(writer, ((PathToIndexedField)(element.Item)));
				}
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
