using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item lookup into a CreateItemType-like GetItemType: the shape plus a mixed list of item identifiers.
	/// </summary>
	internal class GetItemRequestReader : XmlObjectReader<GetItemType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private ItemShapeReader itemShapeReader;
		private OccurrenceItemIdReader occurrenceItemIdReader;
		private RecurringMasterItemIdReader recurringMasterItemIdReader;
		private RecurringMasterItemIdRangesReader recurringMasterRangesReader;
		private ItemIdReader itemIdReader;

		public GetItemRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static GetItemRequestReader GetReader(String elementName)
		{
			GetItemRequestReader instance = XmlReaderCache.Find<GetItemRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetItemRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, GetItemType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ItemShape":
						{
							itemShapeReader = ItemShapeReader.GetReader("ItemShape");
							target.ItemShape = itemShapeReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemShape");
							break;
						}

						case "ItemIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// All four id kinds are cast to BaseItemId and kept in one array in document
							// order. A consumer has to check each entry's runtime type.
							List<BaseItemId> ids = new List<BaseItemId>();
							while (HasSubtreeNodes(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Unknown id elements inside ItemIds are skipped without
									// adding an entry.
									switch(idsReader.LocalName)
									{
										case "OccurrenceItemId":
										{
											occurrenceItemIdReader = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
											ids.Add(occurrenceItemIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "OccurrenceItemId");
											break;
										}

										case "RecurringMasterItemId":
										{
											recurringMasterItemIdReader = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
											ids.Add(recurringMasterItemIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "RecurringMasterItemId");
											break;
										}

										case "RecurringMasterItemIdRanges":
										{
											recurringMasterRangesReader = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
											ids.Add(recurringMasterRangesReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "RecurringMasterItemIdRanges");
											break;
										}

										case "ItemId":
										{
											itemIdReader = ItemIdReader.GetReader("ItemId");
											ids.Add(itemIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "ItemId");
											break;
										}
									}
								}
								Advance(idsReader);
							}
							// An empty ItemIds yields an empty array. If the element is absent, ItemIds
							// keeps its earlier value.
							target.ItemIds = ids.ToArray();
							break;
						}

						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				if (NeedsAdvance)
					Advance(reader);
			} while (HasMoreNodes(reader));
		}
	} // (class) GetItemRequestReader
} // (ns) Rebex.Exchange
