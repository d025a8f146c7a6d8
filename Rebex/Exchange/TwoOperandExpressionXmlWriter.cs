namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class TwoOperandExpressionXmlWriter : XmlObjectWriter
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private SearchExpressionXmlWriter baseNode;
		/// <summary>
		/// Gets or sets FieldURIOrConstant node.
		/// </summary>
		/// <value>The node.</value>
		private FieldURIOrConstantXmlWriter fieldUriOrConstantNode;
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
		/// Gets or sets ExtendedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToExtendedFieldWriter extendedFieldUriNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="TwoOperandExpressionXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public TwoOperandExpressionXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// The base node is built with a null name and is shared through the same lookup as any
			// named node.
			this.baseNode = SearchExpressionXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static TwoOperandExpressionXmlWriter GetWriter(String name, String ns)
		{
			TwoOperandExpressionXmlWriter node = XmlWriterCache.Find<TwoOperandExpressionXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new TwoOperandExpressionXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public void Write(XmlWriter writer, TwoOperandExpression element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// The left-hand field is written before FieldURIOrConstant, and that order is fixed by
			// the call sequence.
			if ((element.Item != null))
			{
				// Exact type checks apply, so an unlisted or derived type writes no field element.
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
				if ((element.Item.GetType() == typeof(PathToExtendedField)))
				{
					this.extendedFieldUriNode = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extendedFieldUriNode.Write(writer, ((PathToExtendedField)(element.Item)));
				}
			}
			// The right-hand operand is optional and is skipped when U is null.
			if ((element.FieldURIOrConstant != null))
			{
				this.fieldUriOrConstantNode = FieldURIOrConstantXmlWriter.GetWriter("FieldURIOrConstant", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.fieldUriOrConstantNode.Write(writer, element.FieldURIOrConstant);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
