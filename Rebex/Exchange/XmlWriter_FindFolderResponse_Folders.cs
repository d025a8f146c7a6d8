/*
 * Serializes a FindFolderParent into XML. The output is an optional wrapper element carrying
 * paging attributes, then a Folders list in which each folder goes to the writer for its exact
 * runtime type. Writers come from XmlWriterCache, keyed by namespace plus element name, so one
 * instance serves every call with the same pair. The fields only keep the writers fetched most
 * recently.
 */
using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a FindFolder response root folder in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for FindFolder response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_FindFolderResponse_Folders : XmlObjectWriter<FindFolderParent>
	{
		/// <summary>
		/// Each field is reassigned from XmlWriterCache every time a folder of its type is written,
		/// so it holds the cached instance rather than one owned by this writer.
		/// </summary>
		private TasksFolderXmlWriter tasksFolderWriter;
		private CalendarFolderXmlWriter calendarFolderWriter;
		private ContactsFolderXmlWriter contactsFolderWriter;
		private FolderXmlWriter folderWriter;
		private SearchFolderXmlWriter searchFolderWriter;

		public XmlWriter_FindFolderResponse_Folders(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_FindFolderResponse_Folders GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			// The cache key is namespace, "/", then element name. For example, the types namespace
			// and "Folder" give the namespace followed by "/Folder", and a null name yields the
			// same key as "".
			XmlWriter_FindFolderResponse_Folders instance = XmlWriterCache.Find<XmlWriter_FindFolderResponse_Folders>(cacheKey);
			if (instance == null)
			{
				// Only reached on a cache miss; the new writer is registered so later calls reuse
				// it.
				instance = new XmlWriter_FindFolderResponse_Folders(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for FindFolder response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, FindFolderParent value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// Each paging value is written only when its Specified flag is set. For example, a
			// false IndexedPagingOffsetSpecified leaves that attribute out even if
			// IndexedPagingOffset holds 0. These attribute writes come before the Folders child
			// because an XmlWriter accepts attributes only while a start tag is still open.
			if (value.IndexedPagingOffsetSpecified)
				ValueWriter.Write(writer, value.IndexedPagingOffset, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.NumeratorOffsetSpecified)
				ValueWriter.Write(writer, value.NumeratorOffset, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.AbsoluteDenominatorSpecified)
				ValueWriter.Write(writer, value.AbsoluteDenominator, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.IncludesLastItemInRangeSpecified)
				ValueWriter.Write(writer, value.IncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.TotalItemsInViewSpecified)
				ValueWriter.Write(writer, value.TotalItemsInView, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// A null Folders collection omits the element, while an empty one writes an empty
			// Folders element.
			if (value.Folders != null)
			{
				// Here the wrapper uses prefix "t" and the types namespace, unlike the
				// CreateFolder response writer, which uses "m" and the messages namespace.
				writer.WriteStartElement("t", "Folders", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (BaseFolder baseValue in value.Folders)
				{
					// Dispatch compares exact runtime types. A folder whose type is not one of the
					// five listed, including a subclass of one of them, produces no output.
					// Folders are written in the collection's own order.
					if (baseValue.GetType() == typeof(CalendarFolder))
					{
						calendarFolderWriter = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						calendarFolderWriter.Write(writer, (CalendarFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(ContactsFolder))
					{
						contactsFolderWriter = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						contactsFolderWriter.Write(writer, (ContactsFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Folder))
					{
						folderWriter = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
						folderWriter.Write(writer, (Folder)baseValue);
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
				}
				// Closes Folders before the optional outer element so the nesting stays balanced.
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
