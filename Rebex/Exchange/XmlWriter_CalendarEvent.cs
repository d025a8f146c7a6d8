using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a CalendarEvent in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for CalendarEvent documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_CalendarEvent : XmlObjectWriter<CalendarEvent>
	{
		/// <summary>
		/// This field is overwritten on each call with the cached details writer.
		/// </summary>
		private XmlWriter_CalendarEventDetails detailsWriter;

		public XmlWriter_CalendarEvent(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_CalendarEvent GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_CalendarEvent instance = XmlWriterCache.Find<XmlWriter_CalendarEvent>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_CalendarEvent(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for CalendarEvent documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, CalendarEvent value)
		{
			// The times and BusyType are written unconditionally, while Details appears only when
			// it is present.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			ValueWriter.Write(writer, value.StartTime, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EndTime, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.BusyType, "BusyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Without details the event carries only its time span and busy status.
			if (value.CalendarEventDetails != null)
			{
				// The details element always uses the types namespace, whatever namespace this
				// writer was created with.
				detailsWriter = XmlWriter_CalendarEventDetails.GetWriter("CalendarEventDetails", "http://schemas.microsoft.com/exchange/services/2006/types");
				detailsWriter.Write(writer, value.CalendarEventDetails);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
