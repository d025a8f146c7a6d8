using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a SuggestionDay in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for SuggestionDay documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_Suggestions : XmlObjectWriter<SuggestionDayResult>
	{
		/// <summary>
		/// This field is reassigned from the cache inside the loop.
		/// </summary>
		private XmlWriter_SuggestionsView suggestionsViewWriter;

		public XmlWriter_Suggestions(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_Suggestions GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_Suggestions instance = XmlWriterCache.Find<XmlWriter_Suggestions>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_Suggestions(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for SuggestionDay documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, SuggestionDayResult value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Date and DayQuality are always written, before the suggestion array.
			ValueWriter.Write(writer, value.Date, "Date", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DayQuality, "DayQuality", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.SuggestionArray != null)
			{
				// A null Suggestions list omits SuggestionArray, while an empty one writes an
				// empty array.
				writer.WriteStartElement("t", "SuggestionArray", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (Suggestion item in value.SuggestionArray)
				{
					// An empty name still makes the writer open an element, because only a null
					// name suppresses it.
					suggestionsViewWriter = XmlWriter_SuggestionsView.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
					suggestionsViewWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
