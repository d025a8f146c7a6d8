using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a folder change: first the target folder id, then the ordered list of field updates.
	/// </summary>
	internal class FolderChangeXmlWriter : XmlObjectWriter<FolderChangeType>
	{
		private FolderIdXmlWriter folderIdWriter;
		private DistinguishedFolderIdXmlWriter distinguishedFolderIdWriter;
		private FolderChangeDescriptionSerializer deleteFieldWriter;
		private SetFolderFieldSerializer appendFieldWriter;
		private SetFolderFieldWriter setFieldWriter;
		public FolderChangeXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static FolderChangeXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			FolderChangeXmlWriter instance = XmlWriterCache.Find<FolderChangeXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FolderChangeXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, FolderChangeType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// Exactly one of the two id forms is written, chosen by the exact runtime type of FolderId.
			if (value.FolderId != null)
			{
				if (value.FolderId.GetType() == typeof(FolderId))
				{
					folderIdWriter = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					folderIdWriter.Write(writer, (FolderId)value.FolderId);
				}
				if (value.FolderId.GetType() == typeof(DistinguishedFolderId))
				{
					distinguishedFolderIdWriter = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					distinguishedFolderIdWriter.Write(writer, (DistinguishedFolderId)value.FolderId);
				}
			}
			// A null Updates leaves out Updates, while an empty list writes an empty Updates element.
			if (value.Updates != null)
			{
				writer.WriteStartElement("t", "Updates", "http://schemas.microsoft.com/exchange/services/2006/types");
				// Updates keep their list order, and any update whose exact type is not listed is
				// skipped.
				foreach (FolderChangeDescriptionType update in value.Updates)
				{
					if (update.GetType() == typeof(DeleteFolderFieldType))
					{
						deleteFieldWriter = FolderChangeDescriptionSerializer.GetInstance("DeleteFolderField", "http://schemas.microsoft.com/exchange/services/2006/types");
						deleteFieldWriter.Write(writer, (DeleteFolderFieldType)(object)update);
					}
					if (update.GetType() == typeof(AppendToFolderFieldType))
					{
						appendFieldWriter = SetFolderFieldSerializer.GetInstance("AppendToFolderField", "http://schemas.microsoft.com/exchange/services/2006/types");
						appendFieldWriter.Write(writer, (AppendToFolderFieldType)(object)update);
					}
					if (update.GetType() == typeof(SetFolderFieldType))
					{
						setFieldWriter = SetFolderFieldWriter.GetWriter("SetFolderField", "http://schemas.microsoft.com/exchange/services/2006/types");
						setFieldWriter.Write(writer, (SetFolderFieldType)(object)update);
					}
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
