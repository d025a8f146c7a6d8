namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a mailbox SMTP address.
	/// </summary>
	internal class GetPasswordExpirationDateRequestSerializer : XmlObjectWriter<GetPasswordExpirationDateType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="GetPasswordExpirationDateRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public GetPasswordExpirationDateRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static GetPasswordExpirationDateRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<GetPasswordExpirationDateRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new GetPasswordExpirationDateRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, GetPasswordExpirationDateType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// The address is the only field of this type beyond the base part.
			ValueWriter.Write(writer, value.MailboxSmtpAddress, "MailboxSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
