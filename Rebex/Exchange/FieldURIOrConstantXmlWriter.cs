namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class FieldURIOrConstantXmlWriter : XmlObjectWriter<FieldURIOrConstant>
	{
		/// <summary>
		/// Gets or sets Path node.
		/// </summary>
		/// <value>The node.</value>
		private BasePathToElementWriter pathNode;
		/// <summary>
		/// Gets or sets ExtendedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private PathToExtendedFieldWriter extendedFieldUriNode;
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
		/// Gets or sets Constant node.
		/// </summary>
		/// <value>The node.</value>
		private ConstantValueXmlWriter constantNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldURIOrConstantXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public FieldURIOrConstantXmlWriter(String name, String ns) : 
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
		public static FieldURIOrConstantXmlWriter GetWriter(String name, String ns)
		{
			FieldURIOrConstantXmlWriter node = XmlWriterCache.Find<FieldURIOrConstantXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new FieldURIOrConstantXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, FieldURIOrConstant element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Item holds exactly one choice. When it is null, an empty element, or no output at all,
			// is produced.
			if ((element.Item != null))
			{
				// The type must match exactly. A subtype of any listed type falls through every
				// branch and writes nothing.
				if ((element.Item.GetType() == typeof(BasePathToElement)))
				{
					this.pathNode = BasePathToElementWriter.GetWriter("Path", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.pathNode.Write(writer, ((BasePathToElement)(element.Item)));
				}
				if ((element.Item.GetType() == typeof(PathToExtendedField)))
				{
					this.extendedFieldUriNode = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extendedFieldUriNode.Write(writer, ((PathToExtendedField)(element.Item)));
				}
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
				// Constant is the only branch here that is not a field reference. It lets a
				// comparison be made against a literal value.
				if ((element.Item.GetType() == typeof(ConstantValue)))
				{
					this.constantNode = ConstantValueXmlWriter.GetWriter("Constant", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.constantNode.Write(writer, ((ConstantValue)(element.Item)));
				}
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
