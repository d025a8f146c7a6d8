namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a configuration object name and a list of prompt names.
	/// </summary>
	internal class DeleteUMPromptsRequestSerializer : XmlObjectWriter<DeleteUMPromptsType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="DeleteUMPromptsRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public DeleteUMPromptsRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static DeleteUMPromptsRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, for example "urn:a" and "Foo" give
			// "urn:a/Foo"; one writer exists per pair.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<DeleteUMPromptsRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new DeleteUMPromptsRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, DeleteUMPromptsType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element; this check must match the one that closes it.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			// Base content goes first because the schema expects it before this type's own
			// elements.
			this.baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.ConfigurationObject, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// A null list leaves out the PromptNames wrapper entirely, while an empty list writes
			// an empty wrapper.
			if (value.PromptNames != null)
			{
				writer.WriteStartElement("m", "PromptNames", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string item in value.PromptNames)
				{
					ValueWriter.Write(writer, item, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				writer.WriteEndElement();
			}
			// Closes only what was opened at the start of this method.
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
