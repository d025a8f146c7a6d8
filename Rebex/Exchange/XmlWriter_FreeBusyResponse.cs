using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a FreeBusyResponse in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for FreeBusyResponse documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_FreeBusyResponse : XmlObjectWriter<FreeBusyResponse>
	{
		/// <summary>
		/// These fields are filled lazily from the cache and hold no per-call data.
		/// </summary>
		private ResponseMessageXmlWriter messageWriter;
		private XmlWriter_FreeBusyView viewWriter;

		public XmlWriter_FreeBusyResponse(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_FreeBusyResponse GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_FreeBusyResponse instance = XmlWriterCache.Find<XmlWriter_FreeBusyResponse>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_FreeBusyResponse(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for FreeBusyResponse documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, FreeBusyResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// ResponseMessage is written before FreeBusyView, and a child that is null is skipped.
			if (value.ResponseMessage != null)
			{
				// Here the response message is written as its own named element, unlike the
				// null-name merge used in the response message writers.
				messageWriter = ResponseMessageXmlWriter.GetWriter("ResponseMessage", "http://schemas.microsoft.com/exchange/services/2006/messages");
				messageWriter.Write(writer, value.ResponseMessage);
			}
			if (value.FreeBusyView != null)
			{
				viewWriter = XmlWriter_FreeBusyView.GetWriter("FreeBusyView", "http://schemas.microsoft.com/exchange/services/2006/messages");
				viewWriter.Write(writer, value.FreeBusyView);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
