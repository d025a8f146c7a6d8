using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a create-action request: CreateAction, an optional IsAssociated, the parent folder
	/// id, the item id, then Data.
	/// </summary>
	internal class UploadItemXmlWriter : XmlObjectWriter<UploadItemType>
	{
		private FolderIdXmlWriter parentFolderIdWriter;
		private ItemIdXmlWriter itemIdWriter;
		public UploadItemXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static UploadItemXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			UploadItemXmlWriter instance = XmlWriterCache.Find<UploadItemXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UploadItemXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, UploadItemType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, (System.Enum)value.CreateAction, "CreateAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// IsAssociated is written only when flag IsAssociatedSpecified is set, so false is sent only when asked
			// for.
			if (value.IsAssociatedSpecified)
			{
				ValueWriter.Write(writer, value.IsAssociated, "IsAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			// A null id simply leaves its element out, and each id is written independently of the
			// other.
			if (value.ParentFolderId != null)
			{
				parentFolderIdWriter = FolderIdXmlWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				parentFolderIdWriter.Write(writer, value.ParentFolderId);
			}
			if (value.ItemId != null)
			{
				itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdWriter.Write(writer, value.ItemId);
			}
			// Data is written last and with no flag, so any skipping is left to ValueWriter.
			ValueWriter.Write(writer, value.Data, "Data", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
