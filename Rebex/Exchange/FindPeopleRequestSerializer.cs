namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a persona query with shape, paging, restrictions, sort order, parent folder and query string.
	/// </summary>
	internal class FindPeopleRequestSerializer : XmlObjectWriter<FindPeopleType>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
		private ResponseShapeXmlWriter personaShapeWriter;
		private IndexedPageViewXmlWriter indexedPageItemViewWriter;
		/// <summary>
		/// Serves both Restriction and AggregationRestriction under different element names.
		/// </summary>
		private RestrictionXmlWriter restrictionWriter;
		private FieldOrderSerializer fieldOrderWriter;
		private TargetFolderIdWriter targetFolderIdWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="FindPeopleRequestSerializer"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public FindPeopleRequestSerializer(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static FindPeopleRequestSerializer GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<FindPeopleRequestSerializer>(singletonId);
			if (singleton == null)
			{
				singleton = new FindPeopleRequestSerializer(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, FindPeopleType value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// The order is fixed by the schema: shape, paging, both restrictions, sort order,
			// parent folder, then query string. Each null part is left out.
			if (value.PersonaShape != null)
			{
				this.personaShapeWriter = ResponseShapeXmlWriter.GetWriter("PersonaShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.personaShapeWriter.WriteObject(writer, value.PersonaShape);
			}
			if (value.IndexedPageItemView != null)
			{
				this.indexedPageItemViewWriter = IndexedPageViewXmlWriter.GetWriter("IndexedPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.indexedPageItemViewWriter.Write(writer, value.IndexedPageItemView);
			}
			if (value.Restriction != null)
			{
				this.restrictionWriter = RestrictionXmlWriter.GetWriter("Restriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.restrictionWriter.Write(writer, value.Restriction);
			}
			if (value.AggregationRestriction != null)
			{
				// Uses the same restriction writer as above, under the element name
				// AggregationRestriction.
				this.restrictionWriter = RestrictionXmlWriter.GetWriter("AggregationRestriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.restrictionWriter.Write(writer, value.AggregationRestriction);
			}
			if (value.SortOrder != null)
			{
				// Sort keys are written in list order, so the position in the list sets their
				// priority.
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
			// Here the query string is written as a plain value, whereas FindConversationRequestSerializer and FindItemRequestSerializer write it with
			// a nested writer.
			ValueWriter.Write(writer, value.QueryString, "QueryString", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
