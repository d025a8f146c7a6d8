using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a SuggestionsResponse in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for SuggestionsResponse documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_SuggestionsResponse : XmlObjectWriter<SuggestionsResponse>
	{
		/// <summary>
		/// These fields are reassigned from the cache and only keep the last instance.
		/// </summary>
		private ResponseMessageXmlWriter messageWriter;
		private XmlWriter_Suggestions suggestionsWriter;

		public XmlWriter_SuggestionsResponse(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_SuggestionsResponse GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_SuggestionsResponse instance = XmlWriterCache.Find<XmlWriter_SuggestionsResponse>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_SuggestionsResponse(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for SuggestionsResponse documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, SuggestionsResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.ResponseMessage != null)
			{
				messageWriter = ResponseMessageXmlWriter.GetWriter("ResponseMessage", "http://schemas.microsoft.com/exchange/services/2006/messages");
				messageWriter.Write(writer, value.ResponseMessage);
			}
			// A null list omits the array element, while an empty list yields an empty array.
			if (value.SuggestionDayResultArray != null)
			{
				writer.WriteStartElement("m", "SuggestionDayResultArray", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (SuggestionDayResult item in value.SuggestionDayResultArray)
				{
					// An empty element name is not null, so the Suggestions writer still opens an
					// element, named with an empty string, for each day.
					suggestionsWriter = XmlWriter_Suggestions.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
					suggestionsWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
