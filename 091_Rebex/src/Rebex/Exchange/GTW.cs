namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class GTW : XmlObjectWriter<ZKY>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private TTW baseNode;
		/// <summary>
		/// Gets or sets IndexedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private QBC indexedFieldUriNode;
		/// <summary>
		/// Gets or sets FieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private KBC fieldUriNode;
		/// <summary>
		/// Gets or sets ExtendedFieldURI node.
		/// </summary>
		/// <value>The node.</value>
		private JBC extendedFieldUriNode;
		/// <summary>
		/// Gets or sets Bitmask node.
		/// </summary>
		/// <value>The node.</value>
		private LTW bitmaskNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="GTW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public GTW(String name, String ns) : 
				base(name, ns)
		{
			// Created with a null name, so the base content is written inline inside this element.
			this.baseNode = TTW.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static GTW YE(String name, String ns)
		{
			GTW node = XmlWriterCache.Find<GTW>(ns + "/" + name);
			if (node == null)
			{
				node = new GTW(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, ZKY element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// Base content comes first, then the field choice, then Bitmask, which matches the
			// order of the calls below.
			this.baseNode.WE(writer, element);
			if ((element.C != null))
			{
				// The field choice is matched by exact type. Any other type, including a subclass,
				// writes no field element.
				if ((element.C.GetType() == typeof(EDY)))
				{
					this.indexedFieldUriNode = QBC.YE("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.indexedFieldUriNode.Write(writer, ((EDY)(element.C)));
				}
				if ((element.C.GetType() == typeof(PathToUnindexedField)))
				{
					this.fieldUriNode = KBC.YE("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.fieldUriNode.Write(writer, ((PathToUnindexedField)(element.C)));
				}
				if ((element.C.GetType() == typeof(PathToExtendedField)))
				{
					this.extendedFieldUriNode = JBC.YE("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extendedFieldUriNode.Write(writer, ((PathToExtendedField)(element.C)));
				}
			}
			// Bitmask is optional and is skipped when Q is null.
			if ((element.Q != null))
			{
				this.bitmaskNode = LTW.YE("Bitmask", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.bitmaskNode.Write(writer, element.Q);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
