namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a conversation query with traversal, view filter, paging, sort order, parent folder, mailbox scope, query string and conversation shape.
	/// </summary>
	internal class TZW : XmlObjectWriter<GBY>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private TNW baseWriter;
		private YNW indexedPageItemViewWriter;
		private CNW seekToConditionPageItemViewWriter;
		private FieldOrderSerializer fieldOrderWriter;
		private TYW targetFolderIdWriter;
		private SearchOptionsSerializer queryStringWriter;
		private ANW conversationShapeWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="TZW"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public TZW(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = TNW.YE(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static TZW YE(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<TZW>(singletonId);
			if (singleton == null)
			{
				singleton = new TZW(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, GBY value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.WE(writer, value);
			// Traversal and ViewFilter are written only when BR and XR are set, so unset enum
			// values are left out.
			if (value.BR)
			ValueWriter.Write(writer, (System.Enum)value.IR, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			if (value.XR)
			ValueWriter.Write(writer, (System.Enum)value.FR, "ViewFilter", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// Only the exact types QZY and JZY are written, so any other view type, a subclass
			// included, writes no paging element.
			if (value.RJ != null)
			{
				if (value.RJ.GetType() == typeof(QZY)) {
					this.indexedPageItemViewWriter = YNW.YE("IndexedPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.indexedPageItemViewWriter.Write(writer, (QZY)(object)value.RJ);
				}
				if (value.RJ.GetType() == typeof(JZY)) {
					this.seekToConditionPageItemViewWriter = CNW.YE("SeekToConditionPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.seekToConditionPageItemViewWriter.Write(writer, (JZY)(object)value.RJ);
				}
			}
			if (value.HW != null)
			{
				writer.WriteStartElement("m", "SortOrder", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (LVY item in value.HW)
				{
					this.fieldOrderWriter = FieldOrderSerializer.GetInstance("FieldOrder", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.fieldOrderWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			if (value.VR != null)
			{
				this.targetFolderIdWriter = TYW.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.targetFolderIdWriter.Write(writer, value.VR);
			}
			// MailboxScope uses mode D, unlike the mode C used for Traversal and ViewFilter, and
			// it is written only when BW is set.
			if (value.BW)
			ValueWriter.Write(writer, (System.Enum)value.IW, "MailboxScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.ZR != null)
			{
				this.queryStringWriter = SearchOptionsSerializer.GetInstance("QueryString", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.queryStringWriter.Write(writer, value.ZR);
			}
			// ConversationShape comes last, after the query string, to follow schema order.
			if (value.PR != null)
			{
				this.conversationShapeWriter = ANW.YE("ConversationShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.conversationShapeWriter.WE(writer, value.PR);
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
