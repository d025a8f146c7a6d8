/*
 * Serializes a FolderInfoResponseMessage into XML. The output is an optional wrapper element, then
 * the shared response-message content, then a Folders list. Each folder in that list is written by
 * the writer that matches its exact runtime type. Writers are shared through XmlWriterCache, so
 * the fields hold cached writers rather than per-call state.
 */
using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a CreateFolder response message in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for CreateFolder response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_CreateFolderResponseMessage : XmlObjectWriter<FolderInfoResponseMessage>
	{
		/// <summary>
		/// Fetched once in the constructor with a null element name and used on every Write to emit
		/// the common response-message part.
		/// </summary>
		private ResponseMessageXmlWriter responseMessageWriter;
		/// <summary>
		/// The five folder-writer fields are refilled from XmlWriterCache whenever a matching
		/// folder is met, so each keeps only the last writer fetched.
		/// </summary>
		private CalendarFolderXmlWriter calendarFolderWriter;
		private ContactsFolderXmlWriter contactsFolderWriter;
		private FolderXmlWriter foldersFolderWriter;
		private SearchFolderXmlWriter searchFolderWriter;
		private TasksFolderXmlWriter tasksFolderWriter;
		public XmlWriter_CreateFolderResponseMessage(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			responseMessageWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static XmlWriter_CreateFolderResponseMessage GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			// The key joins namespace and element name with a slash, so namespace "ns" and name
			// "X" give "ns/X". A null name adds nothing to the string, so null and "" produce the
			// same key.
			XmlWriter_CreateFolderResponseMessage instance = XmlWriterCache.Find<XmlWriter_CreateFolderResponseMessage>(cacheKey);
			// On a miss a new writer is built and registered, and later calls with the same key
			// get that instance back.
			if (instance == null)
			{
				instance = new XmlWriter_CreateFolderResponseMessage(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for CreateFolder response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, FolderInfoResponseMessage value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Runs before Folders so the common response content comes first inside the element.
			responseMessageWriter.Write(writer, value);
			// A null collection omits Folders entirely, while an empty one still writes an empty
			// Folders element.
			if (value.Folders != null)
			{
				// The wrapper uses prefix "m" and the messages namespace, but every folder inside
				// it is written in the types namespace.
				writer.WriteStartElement("m", "Folders", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (BaseFolder baseValue in value.Folders)
				{
					// Matching is on exact runtime type, not inheritance. An entry of any other
					// type is skipped with no output, and the order of these checks never changes
					// which writer runs.
					if (baseValue.GetType() == typeof(Folder))
					{
						foldersFolderWriter = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
						foldersFolderWriter.Write(writer, (Folder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(SearchFolder))
					{
						searchFolderWriter = SearchFolderXmlWriter.GetWriter("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						searchFolderWriter.Write(writer, (SearchFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(TasksFolder))
					{
						tasksFolderWriter = TasksFolderXmlWriter.GetWriter("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						tasksFolderWriter.Write(writer, (TasksFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(ContactsFolder))
					{
						contactsFolderWriter = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						contactsFolderWriter.Write(writer, (ContactsFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(CalendarFolder))
					{
						calendarFolderWriter = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						calendarFolderWriter.Write(writer, (CalendarFolder)baseValue);
						continue;
					}
				}
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
