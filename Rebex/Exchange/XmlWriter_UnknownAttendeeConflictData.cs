using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a UnknownAttendeeConflictData in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for UnknownAttendeeConflictData documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_UnknownAttendeeConflictData : XmlObjectWriter<UnknownAttendeeConflictData>
	{
		/// <summary>
		/// This writer is created once, in the constructor.
		/// </summary>
		private XmlWriter_AttendeeConflictData conflictDataWriter;

		public XmlWriter_UnknownAttendeeConflictData(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base writer is cached with a null element name, so its output is inline and has
			// no element of its own.
			conflictDataWriter = XmlWriter_AttendeeConflictData.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_UnknownAttendeeConflictData GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_UnknownAttendeeConflictData instance = XmlWriterCache.Find<XmlWriter_UnknownAttendeeConflictData>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_UnknownAttendeeConflictData(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for UnknownAttendeeConflictData documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, UnknownAttendeeConflictData value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base part emits nothing, which leaves this element empty.
			conflictDataWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
