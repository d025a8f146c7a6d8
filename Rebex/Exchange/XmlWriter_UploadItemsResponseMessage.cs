using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates an UploadItems response message in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for UploadItems response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_UploadItemsResponseMessage : XmlObjectWriter<UploadItemsResponseMessage>
	{
		/// <summary>
		/// itemIdWriter is re-fetched on each call and holds the last instance used.
		/// </summary>
		private ResponseMessageXmlWriter responseMessageWriter;
		private ItemIdXmlWriter itemIdWriter;

		public XmlWriter_UploadItemsResponseMessage(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// With a null element name, the shared response fields are written directly inside
			// this element.
			responseMessageWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_UploadItemsResponseMessage GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_UploadItemsResponseMessage instance = XmlWriterCache.Find<XmlWriter_UploadItemsResponseMessage>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_UploadItemsResponseMessage(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for UploadItems response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, UploadItemsResponseMessage value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base response fields come before ItemId.
			responseMessageWriter.Write(writer, value);
			// A null ItemId is omitted rather than written as an empty element.
			if (value.ItemId != null)
			{
				itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				itemIdWriter.Write(writer, value.ItemId);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
