namespace Rebex.Exchange
{
	
	/// <summary>
	/// Writes a list of property names and an identity.
	/// </summary>
	internal class DZW : XmlObjectWriter<TBY>
	{

	
		/// <summary>
		/// Shared writer for the base part; the same instance serves every call of this singleton.
		/// </summary>
		private BaseRequestXmlWriter baseWriter;
	
		/// <summary>
		/// Initializes a new instance of the  <see cref="DZW"/> class.
		/// </summary>
		/// <param name="qname">qname</param>
		/// <param name="ns">XML namespace.</param>
		public DZW(string qname, string ns) : 
				base(qname, ns)
		{
			// Passes no element name, so the base part gets no element of its own.
			this.baseWriter = BaseRequestXmlWriter.GetWriter(null, ns);
		}
	
		/// <summary>
		/// Gets a singleton.
		/// </summary>
		public static DZW GetWriter(string qname, string ns)
		{
			// The cache key joins namespace and element name, so the same type with another name
			// gets a separate writer.
			var singletonId = $"{ns}/{qname}";
			var singleton = XmlWriterCache.Find<DZW>(singletonId);
			if (singleton == null)
			{
				singleton = new DZW(qname, ns);
				XmlWriterCache.Add(singleton);
			}
			return singleton;
		}
	
		/// <summary>
		/// Writes the specified object to XML.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter">XmlWriter</see> instance to write with..</param>
		/// <param name="value">The object to write.</param>
		public override void Write(System.Xml.XmlWriter writer, TBY value)
		{
			// With no element name only the content is written, and the caller supplies the
			// enclosing element.
			if (this.ElementName != null) writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), this.ElementName, XmlNamespace);
			this.baseWriter.Write(writer, value);
			// Each name becomes a String element in the types namespace inside Properties; a null
			// list leaves out the wrapper.
			if (value.Properties != null)
			{
				writer.WriteStartElement("m", "Properties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string item in value.Properties)
				{
					ValueWriter.Write(writer, item, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				writer.WriteEndElement();
			}
			// Identity follows Properties to keep schema order.
			ValueWriter.Write(writer, value.Identity, "Identity", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null) writer.WriteEndElement();
		}
	}

}
