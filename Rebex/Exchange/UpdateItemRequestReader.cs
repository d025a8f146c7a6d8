using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item-change element into an UpdateItemType. Unrecognised elements go to the shared BaseRequestReader reader.
	/// </summary>
	internal class UpdateItemRequestReader : XmlObjectReader<UpdateItemType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private TargetFolderIdReader targetFolderReader;
		private ItemChangeReader itemChangeReader;

		public UpdateItemRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static UpdateItemRequestReader GetReader(String elementName)
		{
			UpdateItemRequestReader instance = XmlReaderCache.Find<UpdateItemRequestReader>(elementName);
			if (instance == null)
			{
				instance = new UpdateItemRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, UpdateItemType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "SavedItemFolderId":
						{
							targetFolderReader = TargetFolderIdReader.GetReader("SavedItemFolderId");
							target.SavedItemFolderId = targetFolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SavedItemFolderId");
							break;
						}

						case "ItemChanges":
						{
							XmlReader changesReader = reader.ReadSubtree();
							// Only ItemChange children are collected, in document order. With
							// none, ItemChanges becomes an empty array.
							List<ItemChangeType> changes = new List<ItemChangeType>();
							while (HasSubtreeNodes(changesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(changesReader.LocalName)
									{
										case "ItemChange":
										{
											itemChangeReader = ItemChangeReader.GetReader("ItemChange");
											changes.Add(itemChangeReader.Read(changesReader.ReadSubtree()));
											SkipToEndElement(reader, "ItemChange");
											break;
										}
									}
								}
								Advance(changesReader);
							}
							target.ItemChanges = changes.ToArray();
							break;
						}

						case "ConflictResolution":
						{
							target.ConflictResolution = ConflictResolutionTypeParser.Parse(reader.ReadContentAsString());
							break;
						}

						case "MessageDisposition":
						{
							target.MessageDisposition = MessageDispositionTypeParser.Parse(reader.ReadContentAsString());
							// MessageDispositionSpecified marks MessageDisposition as read from the message. ConflictResolution has no such
							// flag, so ConflictResolution alone holds its value.
							target.MessageDispositionSpecified = true;
							break;
						}

						case "SendMeetingInvitationsOrCancellations":
						{
							target.SendMeetingInvitationsOrCancellations = CalendarItemUpdateOperationTypeParser.Parse(reader.ReadContentAsString());
							target.SendMeetingInvitationsOrCancellationsSpecified = true;
							break;
						}

						case "SuppressReadReceipts":
						{
							// ReadContentAsBoolean uses xs:boolean rules, so "1" and "0" are
							// accepted as well as "true" and "false".
							target.SuppressReadReceipts = reader.ReadContentAsBoolean();
							target.SuppressReadReceiptsSpecified = true;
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
	} // (class) UpdateItemRequestReader
} // (ns) Rebex.Exchange
