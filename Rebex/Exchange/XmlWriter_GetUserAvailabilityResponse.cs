using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a GetUserAvailability response in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for GetUserAvailability response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_GetUserAvailabilityResponse : XmlObjectWriter<GetUserAvailabilityResponse>
	{
		/// <summary>
		/// Both fields are reassigned from the cache on each use and keep no other state.
		/// </summary>
		private XmlWriter_FreeBusyResponse freeBusyResponseWriter;
		private XmlWriter_SuggestionsResponse suggestionsResponseWriter;

		public XmlWriter_GetUserAvailabilityResponse(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_GetUserAvailabilityResponse GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_GetUserAvailabilityResponse instance = XmlWriterCache.Find<XmlWriter_GetUserAvailabilityResponse>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_GetUserAvailabilityResponse(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for GetUserAvailability response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, GetUserAvailabilityResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// A null collection omits FreeBusyResponseArray entirely, while an empty one writes an
			// empty array.
			if (value.FreeBusyResponseArray != null)
			{
				writer.WriteStartElement("m", "FreeBusyResponseArray", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (FreeBusyResponse item in value.FreeBusyResponseArray)
				{
					// The lookup runs on every iteration but returns the same cached instance each
					// time.
					freeBusyResponseWriter = XmlWriter_FreeBusyResponse.GetWriter("FreeBusyResponse", "http://schemas.microsoft.com/exchange/services/2006/messages");
					freeBusyResponseWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			// SuggestionsResponse follows the free/busy array, so the child order is fixed.
			if (value.SuggestionsResponse != null)
			{
				suggestionsResponseWriter = XmlWriter_SuggestionsResponse.GetWriter("SuggestionsResponse", "http://schemas.microsoft.com/exchange/services/2006/messages");
				suggestionsResponseWriter.Write(writer, value.SuggestionsResponse);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
