using System;
using System.Xml;
using System.Globalization;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a SerializableTimeZone in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for SerializableTimeZone documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_SerializableTimeZone : XmlObjectWriter<SerializableTimeZone>
	{
		/// <summary>
		/// One field serves both the standard and daylight writers, each fetched under its own
		/// element name and so cached separately.
		/// </summary>
		private XmlWriter_SerializableTimeZoneTime timeZoneTimeWriter;

		public XmlWriter_SerializableTimeZone(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_SerializableTimeZone GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_SerializableTimeZone instance = XmlWriterCache.Find<XmlWriter_SerializableTimeZone>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_SerializableTimeZone(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for SerializableTimeZone documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, SerializableTimeZone value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Bias is always written, before the optional transition elements.
			ValueWriter.Write(writer, value.Bias, "Bias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.StandardTime != null)
			{
				// The element name selects a distinct cached instance, giving StandardTime here
				// and DaylightTime below.
				timeZoneTimeWriter = XmlWriter_SerializableTimeZoneTime.GetWriter("StandardTime", "http://schemas.microsoft.com/exchange/services/2006/types");
				timeZoneTimeWriter.Write(writer, value.StandardTime);
			}
			// With no daylight part, only Bias and StandardTime are written.
			if (value.DaylightTime != null)
			{
				timeZoneTimeWriter = XmlWriter_SerializableTimeZoneTime.GetWriter("DaylightTime", "http://schemas.microsoft.com/exchange/services/2006/types");
				timeZoneTimeWriter.Write(writer, value.DaylightTime);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
