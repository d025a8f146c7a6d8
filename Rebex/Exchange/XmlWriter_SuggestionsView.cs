/*
 * Serializes a Suggestion into XML. Meeting time, work-time flag and quality are written as child
 * elements, followed by an AttendeeConflictDataArray. Each entry in that array is passed to the
 * writer for its exact runtime type. Writers are obtained from XmlWriterCache, and the fields
 * store only the ones fetched most recently.
 */
using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a Suggestion in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for Suggestion documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_SuggestionsView : XmlObjectWriter<Suggestion>
	{
		/// <summary>
		/// individualDataWriter holds the GroupAttendeeConflictData writer and freeBusyDataWriter
		/// holds the IndividualAttendeeConflictData writer. All four fields are refilled from the
		/// cache for each matching entry.
		/// </summary>
		private XmlWriter_GroupAttendeeConflictData individualDataWriter;
		private XmlWriter_TooBigAttendeeConflictData tooBigDataWriter;
		private XmlWriter_UnknownAttendeeConflictData unknownDataWriter;
		private XmlWriter_IndividualAttendeeConflictData freeBusyDataWriter;

		public XmlWriter_SuggestionsView(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_SuggestionsView GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_SuggestionsView instance = XmlWriterCache.Find<XmlWriter_SuggestionsView>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_SuggestionsView(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for Suggestion documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, Suggestion value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// These three values are written without any null or Specified check, always in this
			// order and always before the conflict array.
			ValueWriter.Write(writer, value.MeetingTime, "MeetingTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsWorkTime, "IsWorkTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.SuggestionQuality, "SuggestionQuality", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A null array omits AttendeeConflictDataArray, while an empty one writes the element
			// with no children.
			if (value.AttendeeConflictDataArray != null)
			{
				writer.WriteStartElement("t", "AttendeeConflictDataArray", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (AttendeeConflictData baseValue in value.AttendeeConflictDataArray)
				{
					// Checks use exact type equality, so an entry that is the base
					// AttendeeConflictData itself or an unlisted subclass matches none and is
					// skipped without output.
					if (baseValue.GetType() == typeof(GroupAttendeeConflictData))
					{
						// The empty element name makes the cache key the namespace followed by
						// "/", the same key a null name would produce.
						individualDataWriter = XmlWriter_GroupAttendeeConflictData.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
						individualDataWriter.Write(writer, (GroupAttendeeConflictData)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(TooBigGroupAttendeeConflictData))
					{
						tooBigDataWriter = XmlWriter_TooBigAttendeeConflictData.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
						tooBigDataWriter.Write(writer, (TooBigGroupAttendeeConflictData)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(UnknownAttendeeConflictData))
					{
						unknownDataWriter = XmlWriter_UnknownAttendeeConflictData.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
						unknownDataWriter.Write(writer, (UnknownAttendeeConflictData)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(IndividualAttendeeConflictData))
					{
						freeBusyDataWriter = XmlWriter_IndividualAttendeeConflictData.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
						freeBusyDataWriter.Write(writer, (IndividualAttendeeConflictData)baseValue);
						continue;
					}
				}
				// Closes AttendeeConflictDataArray before the optional outer element.
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
