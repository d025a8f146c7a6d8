namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes an item query with traversal, item shape, view, grouping, restriction, sort order, parent folders and query string.
	/// </summary>
	internal class FindItemRequestSerializer : XmlObjectWriter<FindItemType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private ItemShapeXmlWriter itemShapeWriter;
		private FractionalPageViewXmlWriter fractionalPageItemViewWriter;
		private IndexedPageViewXmlWriter indexedPageItemViewWriter;
		private ContactsViewXmlWriter contactsViewWriter;
		private CalendarViewXmlWriter calendarViewWriter;
		private SeekToConditionPageViewXmlWriter seekToConditionPageItemViewWriter;
		private GroupBySerializer groupByWriter;
		private DistinguishedGroupBySerializer distinguishedGroupByWriter;
		private RestrictionXmlWriter restrictionWriter;
		private FieldOrderSerializer fieldOrderWriter;
		private DistinguishedFolderIdXmlWriter distinguishedFolderIdWriter;
		private FolderIdXmlWriter folderIdWriter;
		private SearchOptionsSerializer queryStringWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="FindItemRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public FindItemRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static FindItemRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<FindItemRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new FindItemRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, FindItemType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Unlike in FindConversationRequestSerializer, Traversal has no flag here and is always written, even when it holds
			// the default value.
			ValueWriter.Write(writer, (System.Enum)value.Traversal, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			if (value.ItemShape != null)
			{
				this.itemShapeWriter = ItemShapeXmlWriter.GetWriter("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.itemShapeWriter.Write(writer, value.ItemShape);
			}
			// The view is chosen by exact runtime type among five kinds; any other type, a
			// subclass included, writes no view element. At most one of them matches.
			if (value.PageView != null)
			{
				if (value.PageView.GetType() == typeof(FractionalPageViewType)) {
					this.fractionalPageItemViewWriter = FractionalPageViewXmlWriter.GetWriter("FractionalPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.fractionalPageItemViewWriter.Write(writer, (FractionalPageViewType)value.PageView);
				}
				if (value.PageView.GetType() == typeof(IndexedPageViewType)) {
					this.indexedPageItemViewWriter = IndexedPageViewXmlWriter.GetWriter("IndexedPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.indexedPageItemViewWriter.Write(writer, (IndexedPageViewType)value.PageView);
				}
				if (value.PageView.GetType() == typeof(ContactsView)) {
					this.contactsViewWriter = ContactsViewXmlWriter.GetWriter("ContactsView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.contactsViewWriter.Write(writer, (ContactsView)value.PageView);
				}
				if (value.PageView.GetType() == typeof(CalendarView)) {
					this.calendarViewWriter = CalendarViewXmlWriter.GetWriter("CalendarView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.calendarViewWriter.Write(writer, (CalendarView)value.PageView);
				}
				if (value.PageView.GetType() == typeof(SeekToConditionPageItemView)) {
					this.seekToConditionPageItemViewWriter = SeekToConditionPageViewXmlWriter.GetWriter("SeekToConditionPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.seekToConditionPageItemViewWriter.Write(writer, (SeekToConditionPageItemView)value.PageView);
				}
			}
			// Grouping is written as either GroupBy or DistinguishedGroupBy, by exact type; any
			// other type writes nothing.
			if (value.Grouping != null)
			{
				if (value.Grouping.GetType() == typeof(GroupBy)) {
					this.groupByWriter = GroupBySerializer.GetInstance("GroupBy", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.groupByWriter.Write(writer, (GroupBy)(object)value.Grouping);
				}
				if (value.Grouping.GetType() == typeof(DistinguishedGroupByType)) {
					this.distinguishedGroupByWriter = DistinguishedGroupBySerializer.GetInstance("DistinguishedGroupBy", "http://schemas.microsoft.com/exchange/services/2006/messages");
					this.distinguishedGroupByWriter.Write(writer, (DistinguishedGroupByType)(object)value.Grouping);
				}
			}
			if (value.Restriction != null)
			{
				this.restrictionWriter = RestrictionXmlWriter.GetWriter("Restriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.restrictionWriter.Write(writer, value.Restriction);
			}
			// Sort keys are written in list order, so the position in the list sets their
			// priority.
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
			// Only the exact types DistinguishedFolderId and FolderId are written inside ParentFolderIds; any other item
			// writes nothing.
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
			if (value.QueryString != null)
			{
				this.queryStringWriter = SearchOptionsSerializer.GetInstance("QueryString", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.queryStringWriter.Write(writer, value.QueryString);
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
