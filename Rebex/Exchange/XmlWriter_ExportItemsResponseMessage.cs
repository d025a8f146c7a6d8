using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates an ExportItems response message in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for ExportItems response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_ExportItemsResponseMessage : XmlObjectWriter<ExportItemsResponseMessage>
	{
		/// <summary>
		/// itemIdWriter is overwritten from the cache whenever an ItemId is present.
		/// </summary>
		private ResponseMessageXmlWriter responseMessageWriter;
		private ItemIdXmlWriter itemIdWriter;
		public XmlWriter_ExportItemsResponseMessage(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base response writer takes a null element name so that its content merges into
			// this element.
			responseMessageWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_ExportItemsResponseMessage GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_ExportItemsResponseMessage instance = XmlWriterCache.Find<XmlWriter_ExportItemsResponseMessage>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_ExportItemsResponseMessage(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for ExportItems response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, ExportItemsResponseMessage value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The order is response fields, then ItemId, then Data.
			responseMessageWriter.Write(writer, value);
			if (value.ItemId != null)
			{
				itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				itemIdWriter.Write(writer, value.ItemId);
			}
			// Data is written even when ItemId is null, with no check for whether it is present.
			ValueWriter.Write(writer, value.Data, "Data", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
