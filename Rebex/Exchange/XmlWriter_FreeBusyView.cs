using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a FreeBusyView in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for FreeBusyView documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_FreeBusyView : XmlObjectWriter<FreeBusyView>
	{
		/// <summary>
		/// These fields are reassigned from the cache each time they are used.
		/// </summary>
		private XmlWriter_CalendarEvent calendarEventWriter;
		private XmlWriter_WorkingHours workingHoursWriter;


		public XmlWriter_FreeBusyView(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_FreeBusyView GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_FreeBusyView instance = XmlWriterCache.Find<XmlWriter_FreeBusyView>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_FreeBusyView(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for FreeBusyView documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, FreeBusyView value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The property names differ from the element names: ViewType is written as
			// FreeBusyViewType, and MergedFreeBusyStatus as MergedFreeBusy.
			ValueWriter.Write(writer, value.FreeBusyViewType, "FreeBusyViewType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.MergedFreeBusy, "MergedFreeBusy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A null list omits CalendarEventArray, while an empty list writes an empty array.
			if (value.CalendarEventArray != null)
			{
				writer.WriteStartElement("t", "CalendarEventArray", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (CalendarEvent item in value.CalendarEventArray)
				{
					// An empty name is not null, so each event still opens an element of its own.
					calendarEventWriter = XmlWriter_CalendarEvent.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarEventWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			// WorkingHours is written last, and only when it is present.
			if (value.WorkingHours != null)
			{
				workingHoursWriter = XmlWriter_WorkingHours.GetWriter("WorkingHours", "http://schemas.microsoft.com/exchange/services/2006/types");
				workingHoursWriter.Write(writer, value.WorkingHours);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
