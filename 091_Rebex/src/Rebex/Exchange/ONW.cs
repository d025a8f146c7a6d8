using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a create-action request: CreateAction, an optional IsAssociated, the parent folder
	/// id, the item id, then Data.
	/// </summary>
	internal class ONW : XmlObjectWriter<KZY>
	{
		private HBC parentFolderIdWriter;
		private ItemIdXmlWriter itemIdWriter;
		public ONW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static ONW YE(string elementName, string xmlNamespace)
		{
			ONW instance = XmlWriterCache.Find<ONW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ONW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, KZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, (System.Enum)value.A, "CreateAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// IsAssociated is written only when flag J is set, so false is sent only when asked
			// for.
			if (value.J)
			{
				ValueWriter.Write(writer, value.T, "IsAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			// A null id simply leaves its element out, and each id is written independently of the
			// other.
			if (value.D != null)
			{
				parentFolderIdWriter = HBC.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				parentFolderIdWriter.Write(writer, value.D);
			}
			if (value.C != null)
			{
				itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdWriter.Write(writer, value.C);
			}
			// Data is written last and with no flag, so any skipping is left to ValueWriter.
			ValueWriter.Write(writer, value.O, "Data", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
