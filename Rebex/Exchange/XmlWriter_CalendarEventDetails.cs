using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a CalendarEventDetails in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for CalendarEventDetails documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_CalendarEventDetails : XmlObjectWriter<CalendarEventDetails>
	{
		/// <summary>
		/// This writer keeps no fields, so one cached instance can be shared freely.
		/// </summary>
		public XmlWriter_CalendarEventDetails(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_CalendarEventDetails GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_CalendarEventDetails instance = XmlWriterCache.Find<XmlWriter_CalendarEventDetails>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_CalendarEventDetails(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for CalendarEventDetails documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, CalendarEventDetails value)
		{
			// A null element name writes only the child values, for a caller that has already
			// opened the element.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The children are written in a fixed order, and reordering them changes the element
			// sequence that consumers may rely on.
			ValueWriter.Write(writer, value.ID, "ID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Subject, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The boolean flags are always written, with no check for whether each one was
			// specified, so false is emitted explicitly.
			ValueWriter.Write(writer, value.IsMeeting, "IsMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsRecurring, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsException, "IsException", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsReminderSet, "IsReminderSet", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsPrivate, "IsPrivate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
