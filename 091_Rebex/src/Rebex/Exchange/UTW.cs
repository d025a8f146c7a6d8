namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class UTW : XmlObjectWriter<ObjectNot>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private TTW baseNode;
		/// <summary>
		/// Gets or sets IsEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private STW isEqualToNode;
		/// <summary>
		/// Gets or sets Or node.
		/// </summary>
		/// <value>The node.</value>
		private FTW orNode;
		/// <summary>
		/// Gets or sets SearchExpression node.
		/// </summary>
		/// <value>The node.</value>
		private TTW searchExpressionNode;
		/// <summary>
		/// Gets or sets Contains node.
		/// </summary>
		/// <value>The node.</value>
		private QTW containsNode;
		/// <summary>
		/// Gets or sets And node.
		/// </summary>
		/// <value>The node.</value>
		private RTW andNode;
		/// <summary>
		/// Gets or sets IsGreaterThan node.
		/// </summary>
		/// <value>The node.</value>
		private ITW isGreaterThanNode;
		/// <summary>
		/// Gets or sets Not node.
		/// </summary>
		/// <value>The node.</value>
		private UTW notNode;
		/// <summary>
		/// Gets or sets Excludes node.
		/// </summary>
		/// <value>The node.</value>
		private GTW excludesNode;
		/// <summary>
		/// Gets or sets Exists node.
		/// </summary>
		/// <value>The node.</value>
		private NTW existsNode;
		/// <summary>
		/// Gets or sets IsGreaterThanOrEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private PTW isGreaterThanOrEqualToNode;
		/// <summary>
		/// Gets or sets IsLessThan node.
		/// </summary>
		/// <value>The node.</value>
		private HTW isLessThanNode;
		/// <summary>
		/// Gets or sets IsLessThanOrEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private ZTW isLessThanOrEqualToNode;
		/// <summary>
		/// Gets or sets IsNotEqualTo node.
		/// </summary>
		/// <value>The node.</value>
		private BTW isNotEqualToNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="UTW"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public UTW(String name, String ns) : 
				base(name, ns)
		{
			// Built with a null element name, so the shared base node writes its content straight
			// into this element without a wrapper of its own.
			this.baseNode = TTW.YE(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static UTW YE(String name, String ns)
		{
			// The lookup key is the namespace, a slash and the name. For example, namespace "X"
			// and name "Not" give "X/Not"; a null name gives "X/", because string concatenation
			// treats null as empty.
			UTW node = XmlWriterCache.Find<UTW>(ns + "/" + name);
			if (node == null)
			{
				// A node is only constructed when the lookup returns null, and the new node is
				// then handed to XmlWriterCache.Add.
				node = new UTW(name, ns);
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
			this.baseNode.WE(writer, element);
			// C holds one filter choice. If it is null, only the base content is written.
			if ((element.Inner != null))
			{
				// Each branch compares the exact runtime type. A subclass of a listed type matches
				// no branch and writes nothing for C.
				if ((element.Inner.GetType() == typeof(BKY)))
				{
					this.isEqualToNode = STW.YE("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isEqualToNode.Write(writer, ((BKY)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(Or)))
				{
					this.orNode = FTW.YE("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.orNode.Write(writer, ((Or)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(SearchExpression)))
				{
					this.searchExpressionNode = TTW.YE("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.searchExpressionNode.WE(writer, element.Inner);
				}
				if ((element.Inner.GetType() == typeof(ContainsExpression)))
				{
					this.containsNode = QTW.YE("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.containsNode.Write(writer, ((ContainsExpression)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(And)))
				{
					this.andNode = RTW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.andNode.Write(writer, ((And)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(CUY)))
				{
					this.isGreaterThanNode = ITW.YE("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isGreaterThanNode.Write(writer, ((CUY)(element.Inner)));
				}
				// Not nests another instance of this same writer, so filters of any depth recurse
				// through this method.
				if ((element.Inner.GetType() == typeof(ObjectNot)))
				{
					// The field is reassigned on every call, so it only holds the node that was
					// used last.
					this.notNode = UTW.YE("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.notNode.Write(writer, ((ObjectNot)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(ZKY)))
				{
					this.excludesNode = GTW.YE("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.excludesNode.Write(writer, ((ZKY)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(Exists)))
				{
					this.existsNode = NTW.YE("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.existsNode.Write(writer, ((Exists)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsGreaterThanOrEqualTo)))
				{
					this.isGreaterThanOrEqualToNode = PTW.YE("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isGreaterThanOrEqualToNode.Write(writer, ((IsGreaterThanOrEqualTo)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsLessThan)))
				{
					this.isLessThanNode = HTW.YE("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isLessThanNode.Write(writer, ((IsLessThan)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(IsLessThanOrEqualTo)))
				{
					this.isLessThanOrEqualToNode = ZTW.YE("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isLessThanOrEqualToNode.Write(writer, ((IsLessThanOrEqualTo)(element.Inner)));
				}
				if ((element.Inner.GetType() == typeof(WUY)))
				{
					this.isNotEqualToNode = BTW.YE("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.isNotEqualToNode.Write(writer, ((WUY)(element.Inner)));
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
