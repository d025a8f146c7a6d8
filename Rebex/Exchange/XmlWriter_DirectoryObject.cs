using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a DirectoryObject in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for DirectoryObject documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_DirectoryObject : XmlObjectWriter<IdentityDetails>
	{
		/// <summary>
		/// This writer keeps no state, so one cached instance can be shared.
		/// </summary>
		public XmlWriter_DirectoryObject(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_DirectoryObject GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_DirectoryObject instance = XmlWriterCache.Find<XmlWriter_DirectoryObject>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_DirectoryObject(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for DirectoryObject documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, IdentityDetails value)
		{
			// A null element name writes only the child value.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The identifier is written without a null check, so how a null value is handled
			// depends on ValueWriter.
			ValueWriter.Write(writer, value.ExternalDirectoryObjectId, "ExternalDirectoryObjectId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
