using System;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one item change: which item, picked by one of three id forms, and the ordered list of
	/// field updates.
	/// </summary>
	internal class ItemChangeReader : XmlObjectReader<ItemChangeType>
	{
		private ItemIdReader itemIdReader;
		private RecurringMasterItemIdReader recurringMasterItemIdReader;
		private OccurrenceItemIdReader occurrenceItemIdReader;
		private SetItemFieldReader setItemFieldReader;
		private AppendToItemFieldReader appendToItemFieldReader;
		private DeleteItemFieldReader deleteItemFieldReader;
		public ItemChangeReader(string name) : base(name)
		{
		}
		public static ItemChangeReader GetReader(string name)
		{
			ItemChangeReader a = XmlReaderCache.Find<ItemChangeReader>(name);
			if (a == null)
			{
				a = new ItemChangeReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, ItemChangeType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// The three id kinds all write target.ItemId; the last one present wins.
					if (name == "ItemId")
					{
						itemIdReader = ItemIdReader.GetReader("ItemId");
						target.ItemId = itemIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ItemId");
					}
					else if (name == "RecurringMasterItemId")
					{
						recurringMasterItemIdReader = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
						target.ItemId = recurringMasterItemIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "RecurringMasterItemId");
					}
					else if (name == "OccurrenceItemId")
					{
						occurrenceItemIdReader = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
						target.ItemId = occurrenceItemIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "OccurrenceItemId");
					}
					else if (name == "Updates")
					{
						// Updates are read through their own subtree reader, so this inner loop
						// stops at the end of Updates.
						System.Xml.XmlReader updatesReader = reader.ReadSubtree();
						System.Collections.Generic.List<ItemChangeDescriptionType> updates = new System.Collections.Generic.List<ItemChangeDescriptionType>();
						while (HasSubtreeNodes(updatesReader))
						{
							// This tests updatesReader; a change here affects which updates are
							// collected.
							if (updatesReader.NodeType == System.Xml.XmlNodeType.Element)
							{
								string updateName = updatesReader.LocalName;
								if (updateName == "SetItemField")
								{
									setItemFieldReader = SetItemFieldReader.GetReader("SetItemField");
									updates.Add(setItemFieldReader.Read(updatesReader.ReadSubtree()));
									// SkipToEndElement is given updatesReader, the same reader the update came
									// from; keep this pairing if the advancing logic is changed.
									SkipToEndElement(updatesReader, "SetItemField");
								}
								else if (updateName == "AppendToItemField")
								{
									appendToItemFieldReader = AppendToItemFieldReader.GetReader("AppendToItemField");
									updates.Add(appendToItemFieldReader.Read(updatesReader.ReadSubtree()));
									SkipToEndElement(updatesReader, "AppendToItemField");
								}
								else if (updateName == "DeleteItemField")
								{
									deleteItemFieldReader = DeleteItemFieldReader.GetReader("DeleteItemField");
									updates.Add(deleteItemFieldReader.Read(updatesReader.ReadSubtree()));
									SkipToEndElement(updatesReader, "DeleteItemField");
								}
							}
							// Advances the subtree reader after each node so the HasSubtreeNodes loop moves
							// forward.
							Advance(updatesReader);
						}
						// Updates keep their document order; an Updates element with no recognised
						// children gives an empty array, not null.
						target.Updates = updates.ToArray();
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
