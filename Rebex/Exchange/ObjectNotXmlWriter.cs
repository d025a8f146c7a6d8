namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class ObjectNotXmlWriter : XmlObjectWriter<ObjectNot>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private SearchExpressionXmlWriter baseNode;
		/// <summary>
		/// Gets or sets IsEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private IsEqualToXmlWriter isEqualToNode;
		/// <summary>
		/// Gets or sets Or node.
		/// </summary>
		/// <value>The node.</value>
		private OrXmlWriter orNode;
		/// <summary>
		/// Gets or sets SearchExpression node.
		/// </summary>
		/// <value>The node.</value>
		private SearchExpressionXmlWriter searchExpressionNode;
		/// <summary>
		/// Gets or sets Contains node.
		/// </summary>
		/// <value>The node.</value>
		private ContainsExpressionXmlWriter containsNode;
		/// <summary>
		/// Gets or sets And node.
		/// </summary>
		/// <value>The node.</value>
		private AndXmlWriter andNode;
		/// <summary>
		/// Gets or sets IsGreaterThan node.
		/// </summary>
		/// <value>The node.</value>
		private IsGreaterThanXmlWriter isGreaterThanNode;
		/// <summary>
		/// Gets or sets Not node.
		/// </summary>
		/// <value>The node.</value>
		private ObjectNotXmlWriter notNode;
		/// <summary>
		/// Gets or sets Excludes node.
		/// </summary>
		/// <value>The node.</value>
		private ExcludesXmlWriter excludesNode;
		/// <summary>
		/// Gets or sets Exists node.
		/// </summary>
		/// <value>The node.</value>
		private ExistsXmlWriter existsNode;
		/// <summary>
		/// Gets or sets IsGreaterThanOrEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private IsGreaterThanOrEqualToXmlWriter isGreaterThanOrEqualToNode;
		/// <summary>
		/// Gets or sets IsLessThan node.
		/// </summary>
		/// <value>The node.</value>
		private IsLessThanXmlWriter isLessThanNode;
		/// <summary>
		/// Gets or sets IsLessThanOrEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private IsLessThanOrEqualToXmlWriter isLessThanOrEqualToNode;
		/// <summary>
		/// Gets or sets IsNotEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private IsNotEqualToXmlWriter isNotEqualToNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectNotXmlWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public ObjectNotXmlWriter(String name, String ns) : 
				base(name, ns)
		{
			// Built with a null element name, so the shared base node writes its content straight
			// into this element without a wrapper of its own.
			this.baseNode = SearchExpressionXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static ObjectNotXmlWriter GetWriter(String name, String ns)
		{
			// The lookup key is the namespace, a slash and the name. For example, namespace "X"
			// and name "Not" give "X/Not"; a null name gives "X/", because string concatenation
			// treats null as empty.
			ObjectNotXmlWriter node = XmlWriterCache.Find<ObjectNotXmlWriter>(ns + "/" + name);
			if (node == null)
			{
				// A node is only constructed when the lookup returns null, and the new node is
				// then handed to XmlWriterCache.Add.
				node = new ObjectNotXmlWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, ObjectNot element)
		{
			// A null ElementName means the caller already owns the enclosing element, so no start
			// or end tag is written here.
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// The base content is written first, ahead of the filter choice, so the order of the
			// output follows this call order.
			this.baseNode.Write(writer, element);
			// C holds one filter choice. If it is null, only the base content is written.
			if ((element.Inner != null))
			{
				// Each branch compares the exact runtime type. A subclass of a listed type matches
				// no branch and writes nothing for C.
				if ((element.Inner.GetType() == typeof(IsEqualTo)))
				{
					this.isEqualToNode = IsEqualToXmlWriter.GetWriter("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isEqualToNode.Write(writer, ((IsEqualTo)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(Or)))
				{
					this.orNode = OrXmlWriter.GetWriter("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.orNode.Write(writer, ((Or)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(SearchExpression)))
				{
					this.searchExpressionNode = SearchExpressionXmlWriter.GetWriter("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.searchExpressionNode.Write(writer, element.Inner);
				}
				if ((element.Inner.GetType() == typeof(ContainsExpression)))
				{
					this.containsNode = ContainsExpressionXmlWriter.GetWriter("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.containsNode.Write(writer, ((ContainsExpression)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(And)))
				{
					this.andNode = AndXmlWriter.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.andNode.Write(writer, ((And)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsGreaterThan)))
				{
					this.isGreaterThanNode = IsGreaterThanXmlWriter.GetWriter("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isGreaterThanNode.Write(writer, ((IsGreaterThan)(element.Inner)));
				}
				// Not nests another instance of this same writer, so filters of any depth recurse
				// through this method.
				if ((element.Inner.GetType() == typeof(ObjectNot)))
				{
					// The field is reassigned on every call, so it only holds the node that was
					// used last.
					this.notNode = ObjectNotXmlWriter.GetWriter("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.notNode.Write(writer, ((ObjectNot)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(Excludes)))
				{
					this.excludesNode = ExcludesXmlWriter.GetWriter("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.excludesNode.Write(writer, ((Excludes)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(Exists)))
				{
					this.existsNode = ExistsXmlWriter.GetWriter("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.existsNode.Write(writer, ((Exists)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsGreaterThanOrEqualTo)))
				{
					this.isGreaterThanOrEqualToNode = IsGreaterThanOrEqualToXmlWriter.GetWriter("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isGreaterThanOrEqualToNode.Write(writer, ((IsGreaterThanOrEqualTo)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsLessThan)))
				{
					this.isLessThanNode = IsLessThanXmlWriter.GetWriter("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isLessThanNode.Write(writer, ((IsLessThan)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsLessThanOrEqualTo)))
				{
					this.isLessThanOrEqualToNode = IsLessThanOrEqualToXmlWriter.GetWriter("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isLessThanOrEqualToNode.Write(writer, ((IsLessThanOrEqualTo)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsNotEqualTo)))
				{
					this.isNotEqualToNode = IsNotEqualToXmlWriter.GetWriter("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isNotEqualToNode.Write(writer, ((IsNotEqualTo)(element.Inner)));
				}
			}
			// This must pair with the start tag above, and it uses the same ElementName condition.
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
