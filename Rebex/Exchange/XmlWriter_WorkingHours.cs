using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a WorkingHours in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for WorkingHours documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_WorkingHours : XmlObjectWriter<WorkingHours>
	{
		/// <summary>
		/// These writers are fetched from the cache on demand.
		/// </summary>
		private XmlWriter_SerializableTimeZone serializableTimeZoneWriter;
		private XmlWriter_WorkingPeriod workingPeriodWriter;

		public XmlWriter_WorkingHours(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_WorkingHours GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_WorkingHours instance = XmlWriterCache.Find<XmlWriter_WorkingHours>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_WorkingHours(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for WorkingHours documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, WorkingHours value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// TimeZone comes before the working periods, and a null time zone is left out.
			if (value.TimeZone != null)
			{
				serializableTimeZoneWriter = XmlWriter_SerializableTimeZone.GetWriter("TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
				serializableTimeZoneWriter.Write(writer, value.TimeZone);
			}
			// A null list drops WorkingPeriodArray, while an empty list writes an empty array.
			if (value.WorkingPeriodArray != null)
			{
				writer.WriteStartElement("t", "WorkingPeriodArray", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (WorkingPeriod item in value.WorkingPeriodArray)
				{
					// An empty name is distinct from null, so each period still opens an element.
					workingPeriodWriter = XmlWriter_WorkingPeriod.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
					workingPeriodWriter.Write(writer, item);
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
