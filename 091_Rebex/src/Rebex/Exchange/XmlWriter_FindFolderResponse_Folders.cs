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
	internal class XmlWriter_FindFolderResponse_Folders : XmlWriter<RootFolder>
	{
		/// <summary>
		/// Each nested writer is fetched from the shared cache per folder, so these fields only
		/// hold the last instance used.
		/// </summary>
		private XmlWriter_FindFolderResponse_TasksFolder tasksFolderWriter;
		private XmlWriter_FindFolderResponse_CalendarFolder calendarFolderWriter;
		private XmlWriter_FindFolderResponse_ContactsFolder contactsFolderWriter;
		private XmlWriter_FindFolderResponse_Folder folderWriter;
		private XmlWriter_FindFolderResponse_SearchFolder searchFolderWriter;

		public XmlWriter_FindFolderResponse_Folders(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Repeated calls with the same element name and namespace return one shared instance, so
		/// the writer must keep no per-call state that could leak between serializations.
		/// </summary>
		public static XmlWriter_FindFolderResponse_Folders GetInstance(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_FindFolderResponse_Folders instance = serializers.Get<XmlWriter_FindFolderResponse_Folders>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_FindFolderResponse_Folders(elementName, xmlNamespace);
				serializers.Add(instance);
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
		public override void WriteObject(System.Xml.XmlWriter writer, Rebex.Exchange.RootFolder value)
		{
			// A null element name lets a caller emit only the contents inside an element it has
			// already opened.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlTools.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The paging attributes must come before any child element, because an XmlWriter can
			// only add attributes while the start tag is still open.
			if (value.IsRootFolderIndexedPagingOffsetSpecified)
				ValueWriter.Write(writer, value.RootFolderIndexedPagingOffset, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.IsRootFolderNumeratorOffsetSpecified)
				ValueWriter.Write(writer, value.RootFolderNumeratorOffset, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.IsRootFolderAbsoluteDenominatorSpecified)
				ValueWriter.Write(writer, value.RootFolderAbsoluteDenominator, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.IsRootFolderIncludesLastItemInRangeSpecified)
				ValueWriter.Write(writer, value.RootFolderIncludesLastItemInRange, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.IsRootFolderTotalItemsInViewSpecified)
				ValueWriter.Write(writer, value.RootFolderTotalItemsInView, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// A null collection omits the Folders element entirely, while an empty collection
			// still writes an empty Folders element.
			if (value.Folders != null)
			{
				writer.WriteStartElement("t", "Folders", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (Rebex.Exchange.BaseFolder baseValue in value.Folders)
				{
					// Matching is by exact runtime type, so a subclass of any of these folder
					// types matches no branch and is silently skipped.
					if (baseValue.GetType() == typeof(Rebex.Exchange.CalendarFolder))
					{
						calendarFolderWriter = XmlWriter_FindFolderResponse_CalendarFolder.GetInstance("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						calendarFolderWriter.WriteObject(writer, (Rebex.Exchange.CalendarFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.ContactsFolder))
					{
						contactsFolderWriter = XmlWriter_FindFolderResponse_ContactsFolder.GetInstance("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						contactsFolderWriter.WriteObject(writer, (Rebex.Exchange.ContactsFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.Folder))
					{
						folderWriter = XmlWriter_FindFolderResponse_Folder.GetInstance("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
						folderWriter.WriteObject(writer, (Rebex.Exchange.Folder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.SearchFolder))
					{
						searchFolderWriter = XmlWriter_FindFolderResponse_SearchFolder.GetInstance("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						searchFolderWriter.WriteObject(writer, (Rebex.Exchange.SearchFolder)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(Rebex.Exchange.TasksFolder))
					{
						tasksFolderWriter = XmlWriter_FindFolderResponse_TasksFolder.GetInstance("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						tasksFolderWriter.WriteObject(writer, (Rebex.Exchange.TasksFolder)baseValue);
						continue;
					}
				}
				// Closes Folders, leaving the root element to be closed below.
				writer.WriteEndElement();
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
