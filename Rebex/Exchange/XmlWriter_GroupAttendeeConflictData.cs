using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a IndividualAttendeeConflictData in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for IndividualAttendeeConflictData documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_GroupAttendeeConflictData : XmlObjectWriter<GroupAttendeeConflictData>
	{
		/// <summary>
		/// This writer is created once in the constructor and reused.
		/// </summary>
		private XmlWriter_AttendeeConflictData conflictDataWriter;

		public XmlWriter_GroupAttendeeConflictData(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// A null name makes the base output merge into this element.
			conflictDataWriter = XmlWriter_AttendeeConflictData.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_GroupAttendeeConflictData GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_GroupAttendeeConflictData instance = XmlWriterCache.Find<XmlWriter_GroupAttendeeConflictData>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_GroupAttendeeConflictData(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for IndividualAttendeeConflictData documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, GroupAttendeeConflictData value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Base data comes first, then the four counts in a fixed order.
			conflictDataWriter.Write(writer, value);
			// The property names do not match the element names: NumberOfConflicts becomes
			// NumberOfMembers, and the three below map to NumberOfMembersAvailable,
			// NumberOfMembersWithConflict and NumberOfMembersWithNoData.
			ValueWriter.Write(writer, value.NumberOfMembers, "NumberOfMembers", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.NumberOfMembersAvailable, "NumberOfMembersAvailable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.NumberOfMembersWithConflict, "NumberOfMembersWithConflict", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.NumberOfMembersWithNoData, "NumberOfMembersWithNoData", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
