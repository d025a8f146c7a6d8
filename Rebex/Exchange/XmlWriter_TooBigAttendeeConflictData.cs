using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a TooBigAttendeeConflictData in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for TooBigAttendeeConflictData documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_TooBigAttendeeConflictData : XmlObjectWriter<TooBigGroupAttendeeConflictData>
	{
		/// <summary>
		/// This writer is built once in the constructor, because it is always needed.
		/// </summary>
		private XmlWriter_AttendeeConflictData conflictDataWriter;

		public XmlWriter_TooBigAttendeeConflictData(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// A null element name merges the base conflict-data output into this element.
			conflictDataWriter = XmlWriter_AttendeeConflictData.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_TooBigAttendeeConflictData GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_TooBigAttendeeConflictData instance = XmlWriterCache.Find<XmlWriter_TooBigAttendeeConflictData>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_TooBigAttendeeConflictData(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for TooBigAttendeeConflictData documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, TooBigGroupAttendeeConflictData value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The base writer writes nothing when given a null name, so the output is only this
			// element, with no children.
			conflictDataWriter.Write(writer, value);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
