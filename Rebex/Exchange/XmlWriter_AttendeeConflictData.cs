using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates an AttendeeConflictData in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for AttendeeConflictData documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_AttendeeConflictData : XmlObjectWriter
	{
		/// <summary>
		/// This writer derives from XmlObjectWriter rather than XmlObjectWriter&lt;T&gt;, so Write
		/// here is a plain method, not an override.
		/// </summary>
		public XmlWriter_AttendeeConflictData(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_AttendeeConflictData GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_AttendeeConflictData instance = XmlWriterCache.Find<XmlWriter_AttendeeConflictData>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_AttendeeConflictData(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for AttendeeConflictData documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public void Write(System.Xml.XmlWriter writer, AttendeeConflictData value)
		{
			// Only the element wrapper is written, and no fields of the value are emitted here.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// When the element name is null, nothing at all is written.
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
