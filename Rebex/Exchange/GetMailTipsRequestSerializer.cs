namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes the sending mailbox, the recipients and the requested mail tips.
	/// </summary>
	internal class GetMailTipsRequestSerializer : XmlObjectWriter<GetMailTipsType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		/// <summary>
		/// Reused for both SendingAs and each recipient, under different element names and
		/// namespaces.
		/// </summary>
		private EmailAddressXmlWriter mailboxWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="GetMailTipsRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public GetMailTipsRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static GetMailTipsRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<GetMailTipsRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new GetMailTipsRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, GetMailTipsType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.SendingAs != null)
			{
				// SendingAs is in the messages namespace, whereas each recipient Mailbox below is
				// in the types namespace.
				this.mailboxWriter = EmailAddressXmlWriter.GetWriter("SendingAs", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.mailboxWriter.Write(writer, value.SendingAs);
			}
			if (value.Recipients != null)
			{
				// A null list leaves out Recipients, while an empty list writes an empty wrapper.
				writer.WriteStartElement("m", "Recipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (EwsEmailAddress item in value.Recipients)
				{
					this.mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.mailboxWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			// The enum is boxed so that the general enum overload writes it by name.
			ValueWriter.Write(writer, (System.Enum)value.MailTipsRequested, "MailTipsRequested", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
