namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class ArrayOfTimeZoneDefinitionsWriter : XmlObjectWriter<ArrayOfTimeZoneDefinitions>
	{
		/// <summary>
		/// Gets or sets TimeZoneDefinition node.
		/// </summary>
		/// <value>The node.</value>
		private TimeZoneDefinitionSerializer timeZoneDefinitionNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="ArrayOfTimeZoneDefinitionsWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public ArrayOfTimeZoneDefinitionsWriter(String name, String ns) : 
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
		public static ArrayOfTimeZoneDefinitionsWriter GetWriter(String name, String ns)
		{
			ArrayOfTimeZoneDefinitionsWriter node = XmlWriterCache.Find<ArrayOfTimeZoneDefinitionsWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new ArrayOfTimeZoneDefinitionsWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, ArrayOfTimeZoneDefinitions element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			// If TimeZoneDefinition is null, the wrapper stays empty. An empty array gives the same result.
			if ((element.TimeZoneDefinition != null))
			{
				TimeZoneDefinition[] definitions = element.TimeZoneDefinition;
				for (int i = 0; (i < definitions.Length); i = (i + 1))
				{
					// Every entry must be non-null, because GetType is called on it.
					TimeZoneDefinition definition = definitions[i];
					// Only the exact type TimeZoneDefinition is written. A subclass instance is skipped silently,
					// so the output can hold fewer definitions than the array.
					if ((definition.GetType() == typeof(TimeZoneDefinition)))
					{
						this.timeZoneDefinitionNode = TimeZoneDefinitionSerializer.GetInstance("TimeZoneDefinition", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.timeZoneDefinitionNode.Write(writer, definition);
					}
				}
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
