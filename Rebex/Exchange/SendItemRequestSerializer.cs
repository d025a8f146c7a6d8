namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a save-to-folder flag, a list of item identifiers and the saved item folder.
	/// </summary>
	internal class SendItemRequestSerializer : XmlObjectWriter<SendItemType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private RecurringMasterItemIdXmlWriter recurringMasterItemIdWriter;
		private RecurringMasterItemIdRangesXmlWriter recurringMasterItemIdRangesWriter;
		private ItemIdXmlWriter itemIdWriter;
		private OccurrenceItemIdXmlWriter occurrenceItemIdWriter;
		private TargetFolderIdWriter targetFolderIdWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="SendItemRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public SendItemRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static SendItemRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<SendItemRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new SendItemRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, SendItemType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// SaveItemToFolder uses mode C and comes before the identifiers.
			ValueWriter.Write(writer, value.SaveItemToFolder, "SaveItemToFolder", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// Each identifier is dispatched by exact runtime type to one of four element names.
			// Any other type writes nothing, so the list can come out shorter than YW.
			if (value.ItemIds != null)
			{
				writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (BaseItemId item in value.ItemIds)
				{
					if (item.GetType() == typeof(RecurringMasterItemId)) {
						this.recurringMasterItemIdWriter = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterItemIdWriter.Write(writer, (RecurringMasterItemId)(object)item);
					}
					if (item.GetType() == typeof(RecurringMasterItemIdRanges)) {
						this.recurringMasterItemIdRangesWriter = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterItemIdRangesWriter.Write(writer, (RecurringMasterItemIdRanges)(object)item);
					}
					if (item.GetType() == typeof(ItemId)) {
						this.itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.itemIdWriter.Write(writer, (ItemId)(object)item);
					}
					if (item.GetType() == typeof(OccurrenceItemId)) {
						this.occurrenceItemIdWriter = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.occurrenceItemIdWriter.Write(writer, (OccurrenceItemId)(object)item);
					}
				}
				writer.WriteEndElement();
			}
			if (value.SavedItemFolderId != null)
			{
				// The folder writer is reused under the element name SavedItemFolderId, which
				// comes after ItemIds.
				this.targetFolderIdWriter = TargetFolderIdWriter.GetWriter("SavedItemFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.targetFolderIdWriter.Write(writer, value.SavedItemFolderId);
			}
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
