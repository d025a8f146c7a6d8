using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a SerializableTimeZoneTime in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for SerializableTimeZoneTime documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_SerializableTimeZoneTime : XmlObjectWriter<SerializableTimeZoneTime>
	{
		/// <summary>
		/// This writer keeps no fields.
		/// </summary>
		public XmlWriter_SerializableTimeZoneTime(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_SerializableTimeZoneTime GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_SerializableTimeZoneTime instance = XmlWriterCache.Find<XmlWriter_SerializableTimeZoneTime>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_SerializableTimeZoneTime(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for SerializableTimeZoneTime documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, SerializableTimeZoneTime value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// All six values are written unconditionally and in this order.
			ValueWriter.Write(writer, value.Bias, "Bias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Time, "Time", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// DayOrder and Month are cast to int so that they are written as numbers rather than
			// as enum names.
			ValueWriter.Write(writer, (int)value.DayOrder, "DayOrder", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (int)value.Month, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// DayOfWeek is passed without a cast, so ValueWriter decides how it is formatted.
			ValueWriter.Write(writer, value.DayOfWeek, "DayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Year, "Year", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
