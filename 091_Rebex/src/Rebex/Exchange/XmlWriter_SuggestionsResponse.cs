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
	internal class XmlWriter_SuggestionsResponse : XmlWriter<Rebex.Exchange.SuggestionsResponse>
	{
		/// <summary>
		/// These fields are reassigned from the cache and only keep the last instance.
		/// </summary>
		private XmlWriter_ResponseMessage messageWriter;
		private XmlWriter_Suggestions suggestionsWriter;

		public XmlWriter_SuggestionsResponse(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_SuggestionsResponse GetInstance(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_SuggestionsResponse instance = serializers.Get<XmlWriter_SuggestionsResponse>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_SuggestionsResponse(elementName, xmlNamespace);
				serializers.Add(instance);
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
		public override void WriteObject(System.Xml.XmlWriter writer, Rebex.Exchange.SuggestionsResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlTools.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			if (value.ResponseMessage != null)
			{
				messageWriter = XmlWriter_ResponseMessage.GetInstance("ResponseMessage", "http://schemas.microsoft.com/exchange/services/2006/messages");
				messageWriter.WriteObject(writer, value.ResponseMessage);
			}
			// A null list omits the array element, while an empty list yields an empty array.
			if (value.SuggestionDayResults != null)
			{
				writer.WriteStartElement("m", "SuggestionDayResultArray", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (Rebex.Exchange.Suggestion item in value.SuggestionDayResults)
				{
					// An empty element name is not null, so the Suggestions writer still opens an
					// element, named with an empty string, for each day.
					suggestionsWriter = XmlWriter_Suggestions.GetInstance("", "http://schemas.microsoft.com/exchange/services/2006/types");
					suggestionsWriter.WriteObject(writer, item);
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
