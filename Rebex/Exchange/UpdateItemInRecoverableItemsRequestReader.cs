using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item-update element into a UpdateItemInRecoverableItemsType. Child elements it does not name are passed to the
	/// shared BaseRequestReader reader.
	/// </summary>
	internal class UpdateItemInRecoverableItemsRequestReader : XmlObjectReader<UpdateItemInRecoverableItemsType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private ItemIdReader itemIdReader;
		private AppendToItemFieldReader appendFieldReader;
		private DeleteItemFieldReader deleteFieldReader;
		private SetItemFieldReader setFieldReader;
		private ItemAttachmentReader itemAttachmentReader;
		private FileAttachmentReader fileAttachmentReader;

		public UpdateItemInRecoverableItemsRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Reuses the instance XmlReaderCache.Find returns for this element name, and only builds and registers a
		/// new one when none is returned.
		/// </summary>
		public new static UpdateItemInRecoverableItemsRequestReader GetReader(String elementName)
		{
			UpdateItemInRecoverableItemsRequestReader instance = XmlReaderCache.Find<UpdateItemInRecoverableItemsRequestReader>(elementName);
			if (instance == null)
			{
				instance = new UpdateItemInRecoverableItemsRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, UpdateItemInRecoverableItemsType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ItemId":
						{
							itemIdReader = ItemIdReader.GetReader("ItemId");
							// ReadSubtree gives a reader scoped to this element, so the nested
							// reader cannot consume siblings that follow it.
							target.ItemId = itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						}

						case "Updates":
						{
							XmlReader updatesReader = reader.ReadSubtree();
							// Entries are kept in document order. An empty Updates element yields
							// an empty array, not null.
							List<ItemChangeDescriptionType> updates = new List<ItemChangeDescriptionType>();
							while (HasSubtreeNodes(updatesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Child elements other than the three field-update kinds add
									// nothing to the list.
									switch(updatesReader.LocalName)
									{
										case "AppendToItemField":
										{
											appendFieldReader = AppendToItemFieldReader.GetReader("AppendToItemField");
											updates.Add(appendFieldReader.Read(updatesReader.ReadSubtree()));
											SkipToEndElement(reader, "AppendToItemField");
											break;
										}

										case "DeleteItemField":
										{
											deleteFieldReader = DeleteItemFieldReader.GetReader("DeleteItemField");
											updates.Add(deleteFieldReader.Read(updatesReader.ReadSubtree()));
											SkipToEndElement(reader, "DeleteItemField");
											break;
										}

										case "SetItemField":
										{
											setFieldReader = SetItemFieldReader.GetReader("SetItemField");
											updates.Add(setFieldReader.Read(updatesReader.ReadSubtree()));
											SkipToEndElement(reader, "SetItemField");
											break;
										}
									}
								}
								Advance(updatesReader);
							}
							target.Updates = updates.ToArray();
							break;
						}

						case "Attachments":
						{
							XmlReader attachmentsReader = reader.ReadSubtree();
							// Item and file attachments share one array in document order,
							// whatever their mix.
							List<EwsAttachment> attachments = new List<EwsAttachment>();
							while (HasSubtreeNodes(attachmentsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(attachmentsReader.LocalName)
									{
										case "ItemAttachment":
										{
											itemAttachmentReader = ItemAttachmentReader.GetReader("ItemAttachment");
											attachments.Add(itemAttachmentReader.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader, "ItemAttachment");
											break;
										}

										case "FileAttachment":
										{
											fileAttachmentReader = FileAttachmentReader.GetReader("FileAttachment");
											attachments.Add(fileAttachmentReader.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader, "FileAttachment");
											break;
										}
									}
								}
								Advance(attachmentsReader);
							}
							target.Attachments = attachments.ToArray();
							break;
						}

						case "MakeItemImmutable":
						{
							// An empty MakeItemImmutable leaves MakeItemImmutable and MakeItemImmutableSpecified unset, so it reads the
							// same as the element being absent.
							if (reader.IsEmptyElement)
								break;
							reader.Read();
							// Convert.ToBoolean accepts only "True" or "False", ignoring case. "1"
							// or "0" throws a FormatException here.
							target.MakeItemImmutable = Convert.ToBoolean(reader.Value);
							// MakeItemImmutableSpecified records that MakeItemImmutable came from the message, so a false value can be
							// told apart from an unset one.
							target.MakeItemImmutableSpecified = true;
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
	} // (class) UpdateItemInRecoverableItemsRequestReader
} // (ns) Rebex.Exchange
