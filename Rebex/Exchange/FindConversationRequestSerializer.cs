namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a conversation query with traversal, view filter, paging, sort order, parent folder, mailbox scope, query string and conversation shape.
	/// </summary>
	internal class FindConversationRequestSerializer : XmlObjectWriter<FindConversationType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private IndexedPageViewXmlWriter indexedPageItemViewWriter;
		private SeekToConditionPageViewXmlWriter seekToConditionPageItemViewWriter;
		private FieldOrderSerializer fieldOrderWriter;
		private TargetFolderIdWriter targetFolderIdWriter;
		private SearchOptionsSerializer queryStringWriter;
		private ResponseShapeXmlWriter conversationShapeWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="FindConversationRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public FindConversationRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static FindConversationRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<FindConversationRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new FindConversationRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, FindConversationType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Traversal and ViewFilter are written only when TraversalSpecified and ViewFilterSpecified are set, so unset enum
			// values are left out.
			if (value.TraversalSpecified)
			ValueWriter.Write(writer, (System.Enum)value.Traversal, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			if (value.ViewFilterSpecified)
			ValueWriter.Write(writer, value.ViewFilter, "ViewFilter", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// Only the exact types IndexedPageViewType and SeekToConditionPageItemView are written, so any other view type, a subclass
			// included, writes no paging element.
			if (value.PageView != null)
			{
				if (value.PageView.GetType() == typeof(IndexedPageViewType)) {
					this.indexedPageItemViewWriter = IndexedPageViewXmlWriter.GetWriter("IndexedPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.indexedPageItemViewWriter.Write(writer, (IndexedPageViewType)value.PageView);
				}
				if (value.PageView.GetType() == typeof(SeekToConditionPageItemView)) {
					this.seekToConditionPageItemViewWriter = SeekToConditionPageViewXmlWriter.GetWriter("SeekToConditionPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.seekToConditionPageItemViewWriter.Write(writer, (SeekToConditionPageItemView)value.PageView);
				}
			}
			if (value.SortOrder != null)
			{
				writer.WriteStartElement("m", "SortOrder", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (FieldOrderType item in value.SortOrder)
				{
					this.fieldOrderWriter = FieldOrderSerializer.GetInstance("FieldOrder", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.fieldOrderWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			if (value.ParentFolderId != null)
			{
				this.targetFolderIdWriter = TargetFolderIdWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.targetFolderIdWriter.Write(writer, value.ParentFolderId);
			}
			// MailboxScope uses mode D, unlike the mode C used for Traversal and ViewFilter, and
			// it is written only when MailboxScopeSpecified is set.
			if (value.MailboxScopeSpecified)
			ValueWriter.Write(writer, value.MailboxScope, "MailboxScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.QueryString != null)
			{
				this.queryStringWriter = SearchOptionsSerializer.GetInstance("QueryString", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.queryStringWriter.Write(writer, value.QueryString);
			}
			// ConversationShape comes last, after the query string, to follow schema order.
			if (value.ConversationShape != null)
			{
				this.conversationShapeWriter = ResponseShapeXmlWriter.GetWriter("ConversationShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.conversationShapeWriter.WriteObject(writer, value.ConversationShape);
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
