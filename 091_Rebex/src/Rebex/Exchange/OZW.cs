namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a persona query with shape, paging, restrictions, sort order, parent folder and query string.
	/// </summary>
	internal class OZW : XmlObjectWriter<KBY>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private TNW baseWriter;
		private ANW personaShapeWriter;
		private YNW indexedPageItemViewWriter;
		/// <summary>
		/// Serves both Restriction and AggregationRestriction under different element names.
		/// </summary>
		private ATW restrictionWriter;
		private FieldOrderSerializer fieldOrderWriter;
		private TYW targetFolderIdWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="OZW"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public OZW(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = TNW.YE(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static OZW YE(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<OZW>(singletonId);
			if (singleton == null)
			{
				singleton = new OZW(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, KBY value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.WE(writer, value);
			// The order is fixed by the schema: shape, paging, both restrictions, sort order,
			// parent folder, then query string. Each null part is left out.
			if (value.LR != null)
			{
				this.personaShapeWriter = ANW.YE("PersonaShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.personaShapeWriter.WE(writer, value.LR);
			}
			if (value.NR != null)
			{
				this.indexedPageItemViewWriter = YNW.YE("IndexedPageItemView", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.indexedPageItemViewWriter.Write(writer, value.NR);
			}
			if (value.ER != null)
			{
				this.restrictionWriter = ATW.YE("Restriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.restrictionWriter.Write(writer, value.ER);
			}
			if (value.SR != null)
			{
				// Uses the same restriction writer as above, under the element name
				// AggregationRestriction.
				this.restrictionWriter = ATW.YE("AggregationRestriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.restrictionWriter.Write(writer, value.SR);
			}
			if (value.HW != null)
			{
				// Sort keys are written in list order, so the position in the list sets their
				// priority.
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
			// Here the query string is written as a plain value, whereas TZW and JZW write it with
			// a nested writer.
			ValueWriter.Write(writer, value.ZR, "QueryString", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
