using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a FreeBusyAttendeeConflictData in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for FreeBusyAttendeeConflictData documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_IndividualAttendeeConflictData : XmlObjectWriter<IndividualAttendeeConflictData>
	{
		/// <summary>
		/// This writer is created once in the constructor.
		/// </summary>
		private XmlWriter_AttendeeConflictData conflictDataWriter;

		public XmlWriter_IndividualAttendeeConflictData(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// A null element name makes the base content merge inline.
			conflictDataWriter = XmlWriter_AttendeeConflictData.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_IndividualAttendeeConflictData GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_IndividualAttendeeConflictData instance = XmlWriterCache.Find<XmlWriter_IndividualAttendeeConflictData>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_IndividualAttendeeConflictData(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for FreeBusyAttendeeConflictData documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, IndividualAttendeeConflictData value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base part comes first and writes nothing, so BusyType is the only child.
			conflictDataWriter.Write(writer, value);
			// BusyType is always written, with no check for whether it was specified.
			ValueWriter.Write(writer, value.BusyType, "BusyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
