using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item-creation element into a CreateItemType. Other elements go to the shared BaseRequestReader reader.
	/// </summary>
	internal class CreateItemRequestReader : XmlObjectReader<CreateItemType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private TargetFolderIdReader targetFolderReader;
		private ArrayOfItemsReader itemsReader;

		public CreateItemRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static CreateItemRequestReader GetReader(String elementName)
		{
			CreateItemRequestReader instance = XmlReaderCache.Find<CreateItemRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateItemRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, CreateItemType target)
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

						case "Items":
						{
							itemsReader = ArrayOfItemsReader.GetReader("Items");
							// The whole Items subtree goes to the ArrayOfItemsReader, which fills Items in one
							// call.
							target.Items = itemsReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Items");
							break;
						}

						case "MessageDisposition":
						{
							target.MessageDisposition = MessageDispositionTypeParser.Parse(reader.ReadContentAsString());
							// Each optional enum is paired with a flag (MessageDispositionSpecified, SendMeetingInvitationsSpecified) set true once the
							// value is read.
							target.MessageDispositionSpecified = true;
							break;
						}

						case "SendMeetingInvitations":
						{
							target.SendMeetingInvitations = CalendarItemCreateOrDeleteOperationTypeParser.Parse(reader.ReadContentAsString());
							target.SendMeetingInvitationsSpecified = true;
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
	} // (class) CreateItemRequestReader
} // (ns) Rebex.Exchange
