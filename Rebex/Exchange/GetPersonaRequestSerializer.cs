namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a persona identifier and an e-mail address.
	/// </summary>
	internal class GetPersonaRequestSerializer : XmlObjectWriter<GetPersonaType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private ItemIdXmlWriter itemIdWriter;
		private EmailAddressXmlWriter mailboxWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="GetPersonaRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public GetPersonaRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static GetPersonaRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<GetPersonaRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new GetPersonaRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, GetPersonaType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.PersonaId != null)
			{
				// The item identifier writer is reused under the element name PersonaId.
				this.itemIdWriter = ItemIdXmlWriter.GetWriter("PersonaId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.itemIdWriter.Write(writer, value.PersonaId);
			}
			if (value.EmailAddress != null)
			{
				// The mailbox writer is reused under the element name EmailAddress.
				this.mailboxWriter = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.mailboxWriter.Write(writer, value.EmailAddress);
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
