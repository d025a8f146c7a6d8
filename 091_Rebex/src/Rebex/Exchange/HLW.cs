using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a folder set-field update: the base update fields come first, then the one folder
	/// whose exact runtime type matches.
	/// </summary>
	internal class HLW : XmlObjectWriter<MVY>
	{
		private FolderChangeDescriptionSerializer baseWriter;
		private CTW folderWriter;
		private WTW tasksFolderWriter;
		private HAW calendarFolderWriter;
		private MAW contactsFolderWriter;
		private YTW searchFolderWriter;
		public HLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = FolderChangeDescriptionSerializer.GetInstance(null, xmlNamespace);
		}
		public static HLW YE(string elementName, string xmlNamespace)
		{
			// The cache key is namespace plus "/" plus element name, so a null element name gets
			// its own cached entry.
			HLW instance = XmlWriterCache.Find<HLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new HLW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, MVY value)
		{
			// A null element name writes no wrapper element, and the fields are added straight
			// into the caller's open element.
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, (BVY)value);
			if (value.C != null)
			{
				// The type checks use exact GetType equality, so a subclass of a listed folder
				// type writes nothing at all.
				if (value.C.GetType() == typeof(JKY))
				{
					folderWriter = CTW.YE("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
					folderWriter.Write(writer, (JKY)(object)value.C);
				}
				if (value.C.GetType() == typeof(RKY))
				{
					tasksFolderWriter = WTW.YE("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					tasksFolderWriter.Write(writer, (RKY)(object)value.C);
				}
				if (value.C.GetType() == typeof(MQY))
				{
					calendarFolderWriter = HAW.YE("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarFolderWriter.Write(writer, (MQY)(object)value.C);
				}
				if (value.C.GetType() == typeof(AKY))
				{
					contactsFolderWriter = MAW.YE("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					contactsFolderWriter.Write(writer, (AKY)(object)value.C);
				}
				if (value.C.GetType() == typeof(QKY))
				{
					searchFolderWriter = YTW.YE("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					searchFolderWriter.Write(writer, (QKY)(object)value.C);
				}
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
