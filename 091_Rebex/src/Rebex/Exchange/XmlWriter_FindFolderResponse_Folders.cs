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
	internal class XmlWriter_FindFolderResponse_Folders : XmlObjectWriter<TLY>
	{
		/// <summary>
		/// Each nested writer is fetched from the shared cache per folder, so these fields only
		/// hold the last instance used.
		/// </summary>
		private WTW tasksFolderWriter;
		private HAW calendarFolderWriter;
		private MAW contactsFolderWriter;
		private CTW folderWriter;
		private YTW searchFolderWriter;

		public XmlWriter_FindFolderResponse_Folders(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Repeated calls with the same element name and namespace return one shared instance, so
		/// the writer must keep no per-call state that could leak between serializations.
		/// </summary>
		public static XmlWriter_FindFolderResponse_Folders YE(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_FindFolderResponse_Folders instance = XmlWriterCache.Find<XmlWriter_FindFolderResponse_Folders>(cacheKey);
			if (instance == null)
			{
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
		public override void Write(System.Xml.XmlWriter writer, TLY value)
		{
			// A null element name lets a caller emit only the contents inside an element it has
			// already opened.
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The paging attributes must come before any child element, because an XmlWriter can
			// only add attributes while the start tag is still open.
			if (value.O)
				ValueWriter.Write(writer, value.C, "IndexedPagingOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.T)
				ValueWriter.Write(writer, value.A, "NumeratorOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.R)
				ValueWriter.Write(writer, value.J, "AbsoluteDenominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.U)
				ValueWriter.Write(writer, value.Q, "IncludesLastItemInRange", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (value.N)
				ValueWriter.Write(writer, value.L, "TotalItemsInView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// A null collection omits the Folders element entirely, while an empty collection
			// still writes an empty Folders element.
			if (value.D != null)
			{
				writer.WriteStartElement("t", "Folders", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (XQY baseValue in value.D)
				{
					// Matching is by exact runtime type, so a subclass of any of these folder
					// types matches no branch and is silently skipped.
					if (baseValue.GetType() == typeof(MQY))
					{
						calendarFolderWriter = HAW.YE("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						calendarFolderWriter.Write(writer, (MQY)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(AKY))
					{
						contactsFolderWriter = MAW.YE("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						contactsFolderWriter.Write(writer, (AKY)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(JKY))
					{
						folderWriter = CTW.YE("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
						folderWriter.Write(writer, (JKY)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(QKY))
					{
						searchFolderWriter = YTW.YE("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						searchFolderWriter.Write(writer, (QKY)baseValue);
						continue;
					}
					if (baseValue.GetType() == typeof(RKY))
					{
						tasksFolderWriter = WTW.YE("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
						tasksFolderWriter.Write(writer, (RKY)baseValue);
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
