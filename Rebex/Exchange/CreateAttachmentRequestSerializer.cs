namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a parent item identifier and a list of attachments.
	/// </summary>
	internal class CreateAttachmentRequestSerializer : XmlObjectWriter<CreateAttachmentType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private ItemIdXmlWriter itemIdWriter;
		private FileAttachmentXmlWriter fileAttachmentWriter;
		private ItemAttachmentXmlWriter itemAttachmentWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="CreateAttachmentRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public CreateAttachmentRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static CreateAttachmentRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<CreateAttachmentRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new CreateAttachmentRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, CreateAttachmentType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			if (value.ParentItemId != null)
			{
				// The item identifier writer is reused here under the element name ParentItemId.
				this.itemIdWriter = ItemIdXmlWriter.GetWriter("ParentItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.itemIdWriter.Write(writer, value.ParentItemId);
			}
			if (value.Attachments != null)
			{
				writer.WriteStartElement("m", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Dispatch compares exact runtime types, so only FileAttachment and ItemAttachment are written; a
				// subclass or another attachment type writes nothing.
				foreach (EwsAttachment item in value.Attachments)
				{
					if (item.GetType() == typeof(FileAttachment)) {
						this.fileAttachmentWriter = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.fileAttachmentWriter.Write(writer, (FileAttachment)(object)item);
					}
					if (item.GetType() == typeof(ItemAttachment)) {
						this.itemAttachmentWriter = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.itemAttachmentWriter.Write(writer, (ItemAttachment)(object)item);
					}
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
