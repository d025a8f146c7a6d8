using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the sync id, the item shape, the sync state, the ignore list, the change limit and the
	/// scope.
	/// </summary>
	internal class SyncFolderItemsRequestReader : XmlObjectReader<SyncFolderItemsType>
	{
		private BaseRequestReader baseSerializer;

		private ItemShapeReader itemShapeSerializer;

		private TargetFolderIdReader syncFolderIdSerializer;

		private ItemIdReader itemIdSerializer;

		public SyncFolderItemsRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static SyncFolderItemsRequestReader GetReader(string elementName)
		{
			SyncFolderItemsRequestReader serializer = XmlReaderCache.Find<SyncFolderItemsRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new SyncFolderItemsRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, SyncFolderItemsType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					// The default arm comes first but still only handles names that no other case
					// matches.
					switch (reader.LocalName)
					{
					default:
						this.baseSerializer.Read(reader, target);
						break;
					case "SyncFolderId":
						this.syncFolderIdSerializer = TargetFolderIdReader.GetReader("SyncFolderId");
						target.SyncFolderId = this.syncFolderIdSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SyncFolderId");
						break;
					case "ItemShape":
						this.itemShapeSerializer = ItemShapeReader.GetReader("ItemShape");
						target.ItemShape = this.itemShapeSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ItemShape");
						break;
					case "SyncState":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.SyncState = reader.Value;
						}
						break;
					case "Ignore":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<ItemId> list = new List<ItemId>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && (text = xmlReader.LocalName) != null && text == "ItemId")
							{
								this.itemIdSerializer = ItemIdReader.GetReader("ItemId");
								list.Add(this.itemIdSerializer.Read(xmlReader.ReadSubtree()));
								SkipToEndElement(reader, "ItemId");
							}
							Advance(xmlReader);
						}
						target.Ignore = list.ToArray();
						break;
					}
					case "MaxChangesReturned":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToInt32 throws FormatException on text that is not a number
							// and OverflowException on values outside the int range, for example
							// "3000000000".
							target.MaxChangesReturned = Convert.ToInt32(value);
						}
						break;
					case "SyncScope":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text2 = reader.Value;
							target.SyncScope = SyncFolderItemsScopeTypeParser.Parse(text2);
							// SyncScopeSpecified records that SyncScope was present, apart from its parsed value.
							target.SyncScopeSpecified = true;
						}
						break;
					}
				}
				if (base.NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}
}
