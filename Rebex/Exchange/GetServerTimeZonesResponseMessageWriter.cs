namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	/// <summary>
	/// XmlNodes.
	/// </summary>
	internal class GetServerTimeZonesResponseMessageWriter : XmlObjectWriter<GetServerTimeZonesResponseMessage>
	{
		/// <summary>
		/// Gets or sets unnamed node.
		/// </summary>
		/// <value>The node.</value>
		private ResponseMessageXmlWriter baseNode;
		/// <summary>
		/// Gets or sets TimeZoneDefinitions node.
		/// </summary>
		/// <value>The node.</value>
		private ArrayOfTimeZoneDefinitionsWriter timeZoneDefinitionsNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="GetServerTimeZonesResponseMessageWriter"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		public GetServerTimeZonesResponseMessageWriter(String name, String ns) : 
				base(name, ns)
		{
			// The shared response content is written before the time zone definitions.
			this.baseNode = ResponseMessageXmlWriter.GetWriter(null, ns);
		}
		
		/// <summary>
		/// Gets an instance of the node.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ns">The namespace.</param>
		/// <returns>An instance of a node with the specified name and namespace.</returns>
		/// <value>An instance of a node with the specified name and namespace.</value>
		public static GetServerTimeZonesResponseMessageWriter GetWriter(String name, String ns)
		{
			GetServerTimeZonesResponseMessageWriter node = XmlWriterCache.Find<GetServerTimeZonesResponseMessageWriter>(ns + "/" + name);
			if (node == null)
			{
				node = new GetServerTimeZonesResponseMessageWriter(name, ns);
				XmlWriterCache.Add(node);
			}
			return node;
		}
		
		/// <summary>
		/// Writes the necessary XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="element">The element.</param>
		public override void Write(XmlWriter writer, GetServerTimeZonesResponseMessage element)
		{
			if ((this.ElementName != null))
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}
			this.baseNode.Write(writer, element);
			// If TimeZoneDefinitions is null, no TimeZoneDefinitions element is written.
			if ((element.TimeZoneDefinitions != null))
			{
				this.timeZoneDefinitionsNode = ArrayOfTimeZoneDefinitionsWriter.GetWriter("TimeZoneDefinitions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.timeZoneDefinitionsNode.Write(writer, element.TimeZoneDefinitions);
			}
			if ((this.ElementName != null))
			{
				writer.WriteEndElement();
			}
		}
	}
}
