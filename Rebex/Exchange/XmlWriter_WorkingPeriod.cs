using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a WorkingPeriod in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for WorkingPeriod documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_WorkingPeriod : XmlObjectWriter<WorkingPeriod>
	{
		/// <summary>
		/// This writer keeps no state, so one cached instance can be shared.
		/// </summary>
		public XmlWriter_WorkingPeriod(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_WorkingPeriod GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_WorkingPeriod instance = XmlWriterCache.Find<XmlWriter_WorkingPeriod>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_WorkingPeriod(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for WorkingPeriod documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, WorkingPeriod value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// All three values are written unconditionally and in this order.
			ValueWriter.Write(writer, value.DayOfWeek, "DayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Start and end times are counted in minutes, for example 480 to 1020 for a period
			// from 08:00 to 17:00.
			ValueWriter.Write(writer, value.StartTimeInMinutes, "StartTimeInMinutes", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EndTimeInMinutes, "EndTimeInMinutes", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
