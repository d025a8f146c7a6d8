namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes contact data options, parent folders and an unresolved entry.
	/// </summary>
	internal class ResolveNamesRequestSerializer : XmlObjectWriter<ResolveNamesType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private DistinguishedFolderIdXmlWriter distinguishedFolderIdWriter;
		private FolderIdXmlWriter folderIdWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="ResolveNamesRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public ResolveNamesRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static ResolveNamesRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<ResolveNamesRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new ResolveNamesRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, ResolveNamesType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// These three options use mode C, and the trailing UnresolvedEntry uses mode D.
			ValueWriter.Write(writer, value.ReturnFullContactData, "ReturnFullContactData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			ValueWriter.Write(writer, (System.Enum)value.SearchScope, "SearchScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// ContactDataShape is written only when ContactDataShapeSpecified is set, so its default value is never sent
			// on its own.
			if (value.ContactDataShapeSpecified)
			ValueWriter.Write(writer, (System.Enum)value.ContactDataShape, "ContactDataShape", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// Only the exact types DistinguishedFolderId and FolderId are written; an item of any other runtime type, a
			// subclass included, writes nothing inside the wrapper.
			if (value.ParentFolderIds != null)
			{
				writer.WriteStartElement("m", "ParentFolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (BaseFolderId item in value.ParentFolderIds)
				{
					if (item.GetType() == typeof(DistinguishedFolderId)) {
						this.distinguishedFolderIdWriter = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.distinguishedFolderIdWriter.Write(writer, (DistinguishedFolderId)(object)item);
					}
					if (item.GetType() == typeof(FolderId)) {
						this.folderIdWriter = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.folderIdWriter.Write(writer, (FolderId)(object)item);
					}
				}
				writer.WriteEndElement();
			}
			// UnresolvedEntry comes last, after the folder list, to follow schema order.
			ValueWriter.Write(writer, value.UnresolvedEntry, "UnresolvedEntry", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
