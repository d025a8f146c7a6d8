namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes an association and a master.
	/// </summary>
	internal class UpdateMailboxAssociationRequestSerializer : XmlObjectWriter<RBY>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private MailboxAssociationWriter associationWriter;
		private MasterMailboxWriter masterWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="UpdateMailboxAssociationRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public UpdateMailboxAssociationRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static UpdateMailboxAssociationRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<UpdateMailboxAssociationRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new UpdateMailboxAssociationRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, RBY value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Association comes before Master, and either one is left out when it is null.
			if (value.Association != null)
			{
				this.associationWriter = MailboxAssociationWriter.GetWriter("Association", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.associationWriter.WriteObject(writer, value.Association);
			}
			if (value.Master != null)
			{
				this.masterWriter = MasterMailboxWriter.GetWriter("Master", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.masterWriter.WriteObject(writer, value.Master);
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
