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
	internal class XmlWriter_FreeBusyView : XmlWriter<Rebex.Exchange.FreeBusyView>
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

		public static XmlWriter_FreeBusyView GetInstance(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_FreeBusyView instance = serializers.Get<XmlWriter_FreeBusyView>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_FreeBusyView(elementName, xmlNamespace);
				serializers.Add(instance);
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
		public override void WriteObject(System.Xml.XmlWriter writer, Rebex.Exchange.FreeBusyView value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlTools.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The property names differ from the element names: ViewType is written as
			// FreeBusyViewType, and MergedFreeBusyStatus as MergedFreeBusy.
			ValueWriter.Write(writer, value.ViewType, "FreeBusyViewType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.MergedFreeBusyStatus, "MergedFreeBusy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A null list omits CalendarEventArray, while an empty list writes an empty array.
			if (value.CalendarEvents != null)
			{
				writer.WriteStartElement("t", "CalendarEventArray", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (Rebex.Exchange.CalendarEvent item in value.CalendarEvents)
				{
					// An empty name is not null, so each event still opens an element of its own.
					calendarEventWriter = XmlWriter_CalendarEvent.GetInstance("", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarEventWriter.WriteObject(writer, item);
				}
				writer.WriteEndElement();
			}
			// WorkingHours is written last, and only when it is present.
			if (value.WorkingHours != null)
			{
				workingHoursWriter = XmlWriter_WorkingHours.GetInstance("WorkingHours", "http://schemas.microsoft.com/exchange/services/2006/types");
				workingHoursWriter.WriteObject(writer, value.WorkingHours);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
