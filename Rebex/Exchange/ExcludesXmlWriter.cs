namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class ExcludesXmlWriter : XmlObjectWriter<Excludes>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private SearchExpressionXmlWriter baseNode;
		/// <summary>
		/// Gets or sets IndexedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToIndexedFieldWriter indexedFieldUriNode;
		/// <summary>
		/// Gets or sets FieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToUnindexedFieldWriter fieldUriNode;
		/// <summary>
		/// Gets or sets ExtendedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToExtendedFieldWriter extendedFieldUriNode;
		/// <summary>
		/// Gets or sets Bitmask node.
		/// </summary>
		/// <value>The node.</value>
		private ExcludesValueXmlWriter bitmaskNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExcludesXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public ExcludesXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// Created with a null name, so the base content is written inline inside this element.
			this.baseNode = SearchExpressionXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static ExcludesXmlWriter GetWriter(String name, String ns)
		{
			ExcludesXmlWriter node = XmlWriterCache.Find<ExcludesXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new ExcludesXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, Excludes element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Base content comes first, then the field choice, then Bitmask, which matches the
			// order of the calls below.
			this.baseNode.Write(writer, element);
			if ((element.Item != null))
			{
				// The field choice is matched by exact type. Any other type, including a subclass,
				// writes no field element.
				if ((element.Item.GetType() == typeof(PathToIndexedField)))
				{
					this.indexedFieldUriNode = PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.indexedFieldUriNode.Write(writer, ((PathToIndexedField)(element.Item)));
				}
				if ((element.Item.GetType() == typeof(PathToUnindexedField)))
				{
					this.fieldUriNode = PathToUnindexedFieldWriter.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.fieldUriNode.Write(writer, ((PathToUnindexedField)(element.Item)));
				}
				if ((element.Item.GetType() == typeof(PathToExtendedField)))
				{
					this.extendedFieldUriNode = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extendedFieldUriNode.Write(writer, ((PathToExtendedField)(element.Item)));
				}
			}
			// Bitmask is optional and is skipped when Bitmask is null.
			if ((element.Bitmask != null))
			{
				this.bitmaskNode = ExcludesValueXmlWriter.GetWriter("Bitmask", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.bitmaskNode.Write(writer, element.Bitmask);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
