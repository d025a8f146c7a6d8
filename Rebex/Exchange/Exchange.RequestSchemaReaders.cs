using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Rebex.Exchange
{
	internal class CreateFolderResponseReader : XmlObjectReader<CreateFolderResponse>
	{
		private BaseResponseMessageReader baseReader;

		public CreateFolderResponseReader(string elementName) : base(elementName)
		{
			baseReader = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Readers are cached per element name. The first call creates and registers one, and later
		/// calls return that same instance, so no reader may keep state between calls.
		/// </summary>
		public static CreateFolderResponseReader GetReader(string elementName)
		{
			CreateFolderResponseReader instance = XmlReaderCache.Find<CreateFolderResponseReader>(elementName);
			if (instance == null)
			{
				instance = new CreateFolderResponseReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Each named child element is handed to the shared BaseResponseMessageReader against the same target. The
		/// loop ends when HasMoreNodes reports nothing more to read.
		/// </summary>
		public override void Read(XmlReader reader, CreateFolderResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}

	internal class EmptyFolderResponseReader : XmlObjectReader<EmptyFolderResponse>
	{
		private BaseResponseMessageReader baseReader;

		public EmptyFolderResponseReader(string elementName) : base(elementName)
		{
			baseReader = BaseResponseMessageReader.GetReader(null);
		}

		public static EmptyFolderResponseReader GetReader(string elementName)
		{
			EmptyFolderResponseReader instance = XmlReaderCache.Find<EmptyFolderResponseReader>(elementName);
			if (instance == null)
			{
				instance = new EmptyFolderResponseReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, EmptyFolderResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}

	internal class DeleteFolderResponseReader : XmlObjectReader<DeleteFolderResponse>
	{
		private BaseResponseMessageReader baseReader;

		public DeleteFolderResponseReader(string elementName) : base(elementName)
		{
			baseReader = BaseResponseMessageReader.GetReader(null);
		}

		public static DeleteFolderResponseReader GetReader(string elementName)
		{
			DeleteFolderResponseReader instance = XmlReaderCache.Find<DeleteFolderResponseReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteFolderResponseReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DeleteFolderResponse target)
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
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class FindFolderResponseReader : XmlObjectReader<FindFolderResponse>
	{
		private BaseResponseMessageReader baseReader;

		public FindFolderResponseReader(string elementName) : base(elementName)
		{
			baseReader = BaseResponseMessageReader.GetReader(null);
		}

		public static FindFolderResponseReader GetReader(string elementName)
		{
			FindFolderResponseReader instance = XmlReaderCache.Find<FindFolderResponseReader>(elementName);
			if (instance == null)
			{
				instance = new FindFolderResponseReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, FindFolderResponse target)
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
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class ExportItemsResponseReader : XmlObjectReader<ExportItemsResponse>
	{
		private BaseResponseMessageReader baseReader;

		public ExportItemsResponseReader(string elementName) : base(elementName)
		{
			baseReader = BaseResponseMessageReader.GetReader(null);
		}

		public static ExportItemsResponseReader GetReader(string elementName)
		{
			ExportItemsResponseReader instance = XmlReaderCache.Find<ExportItemsResponseReader>(elementName);
			if (instance == null)
			{
				instance = new ExportItemsResponseReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ExportItemsResponse target)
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
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class UploadItemsResponseReader : XmlObjectReader<UploadItemsResponse>
	{
		private BaseResponseMessageReader baseReader;

		public UploadItemsResponseReader(string elementName) : base(elementName)
		{
			baseReader = BaseResponseMessageReader.GetReader(null);
		}

		public static UploadItemsResponseReader GetReader(string elementName)
		{
			UploadItemsResponseReader instance = XmlReaderCache.Find<UploadItemsResponseReader>(elementName);
			if (instance == null)
			{
				instance = new UploadItemsResponseReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, UploadItemsResponse target)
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
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class BaseCalendarItemStateDefinitionReader : XmlObjectReader<BaseCalendarItemStateDefinition>
	{
		public BaseCalendarItemStateDefinitionReader(string elementName) : base(elementName)
		{
		}

		public static BaseCalendarItemStateDefinitionReader GetReader(string elementName)
		{
			BaseCalendarItemStateDefinitionReader instance = XmlReaderCache.Find<BaseCalendarItemStateDefinitionReader>(elementName);
			if (instance == null)
			{
				instance = new BaseCalendarItemStateDefinitionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Base reader that only moves through the element and sets nothing. Derived readers pass
		/// it the children they do not know.
		/// </summary>
		public override void Read(XmlReader reader, BaseCalendarItemStateDefinition target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class LocationBasedStateDefinitionReader : XmlObjectReader<LocationBasedStateDefinitionType>
	{
		private BaseCalendarItemStateDefinitionReader baseReader;

		public LocationBasedStateDefinitionReader(string elementName) : base(elementName)
		{
			baseReader = BaseCalendarItemStateDefinitionReader.GetReader(null);
		}

		public static LocationBasedStateDefinitionReader GetReader(string elementName)
		{
			LocationBasedStateDefinitionReader instance = XmlReaderCache.Find<LocationBasedStateDefinitionReader>(elementName);
			if (instance == null)
			{
				instance = new LocationBasedStateDefinitionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads the location-specific fields and passes every other element to the shared BaseCalendarItemStateDefinitionReader
		/// reader, which skips it.
		/// </summary>
		public override void Read(XmlReader reader, LocationBasedStateDefinitionType target)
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
					// Dispatch goes by local name only, so a matching element from any namespace
					// lands here.
					switch (reader.LocalName)
					{
					case "OrganizerLocation":
						// A self-closing element has no text node, and Read() would move onto the
						// next sibling, so the field keeps its previous value.
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						// After Read() the reader is on the first child node, so only that node's
						// text is kept. Text split by a comment or CDATA section is cut off at the
						// first break.
						target.OrganizerLocation = reader.Value;
						break;
					case "AttendeeLocation":
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						target.AttendeeLocation = reader.Value;
						break;
					default:
						baseReader.Read(reader, target);
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class DeleteFromFolderStateDefinitionReader : XmlObjectReader<DeleteFromFolderStateDefinitionType>
	{
		private BaseCalendarItemStateDefinitionReader baseReader;

		public DeleteFromFolderStateDefinitionReader(string elementName) : base(elementName)
		{
			baseReader = BaseCalendarItemStateDefinitionReader.GetReader(null);
		}

		public static DeleteFromFolderStateDefinitionReader GetReader(string elementName)
		{
			DeleteFromFolderStateDefinitionReader instance = XmlReaderCache.Find<DeleteFromFolderStateDefinitionReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteFromFolderStateDefinitionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DeleteFromFolderStateDefinitionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}

	internal class DeletedOccurrenceStateDefinitionReader : XmlObjectReader<DeletedOccurrenceStateDefinitionType>
	{
		private BaseCalendarItemStateDefinitionReader baseReader;

		public DeletedOccurrenceStateDefinitionReader(string elementName) : base(elementName)
		{
			baseReader = BaseCalendarItemStateDefinitionReader.GetReader(null);
		}

		public static DeletedOccurrenceStateDefinitionReader GetReader(string elementName)
		{
			DeletedOccurrenceStateDefinitionReader instance = XmlReaderCache.Find<DeletedOccurrenceStateDefinitionReader>(elementName);
			if (instance == null)
			{
				instance = new DeletedOccurrenceStateDefinitionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DeletedOccurrenceStateDefinitionType target)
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
					switch (reader.LocalName)
					{
					case "OccurrenceDate":
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						// Convert.ToDateTime parses with the current thread culture, so the same
						// text can give different dates on differently configured machines.
						target.OccurrenceDate = Convert.ToDateTime(reader.Value);
						break;
					case "IsOccurrencePresent":
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						// Convert.ToBoolean takes only "True" or "False", in any case. The
						// xs:boolean forms "1" and "0" throw FormatException here.
						target.IsOccurrencePresent = Convert.ToBoolean(reader.Value);
						// T records that the flag was actually sent, so a missing element can be
						// told apart from an explicit false.
						target.IsOccurrencePresentSpecified = true;
						break;
					default:
						baseReader.Read(reader, target);
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class StateDefinitionReader : XmlObjectReader<StateDefinitionType>
	{
		private DeleteFromFolderStateDefinitionReader deleteFromFolderReader;

		private DeletedOccurrenceStateDefinitionReader deletedOccurrenceReader;

		private LocationBasedStateDefinitionReader locationBasedReader;

		public StateDefinitionReader(string elementName) : base(elementName)
		{
		}

		public static StateDefinitionReader GetReader(string elementName)
		{
			StateDefinitionReader instance = XmlReaderCache.Find<StateDefinitionReader>(elementName);
			if (instance == null)
			{
				instance = new StateDefinitionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// All three definition kinds write to the same field StateDefinition. If the message holds more than
		/// one, the last one read wins.
		/// </summary>
		public override void Read(XmlReader reader, StateDefinitionType target)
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
					switch (reader.LocalName)
					{
					case "DeleteFromFolderStateDefinition":
						// GetReader returns a cached instance per element name, so this field only keeps
						// the most recent reader. It holds no per-call state.
						deleteFromFolderReader = DeleteFromFolderStateDefinitionReader.GetReader("DeleteFromFolderStateDefinition");
						// The subtree reader covers only this element. SkipToEndElement then runs on the outer
						// reader with the same element name before the loop moves on.
						target.StateDefinition = deleteFromFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DeleteFromFolderStateDefinition");
						break;
					case "DeletedOccurrenceStateDefinition":
						deletedOccurrenceReader = DeletedOccurrenceStateDefinitionReader.GetReader("DeletedOccurrenceStateDefinition");
						target.StateDefinition = deletedOccurrenceReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DeletedOccurrenceStateDefinition");
						break;
					case "LocationBasedStateDefinition":
						locationBasedReader = LocationBasedStateDefinitionReader.GetReader("LocationBasedStateDefinition");
						target.StateDefinition = locationBasedReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "LocationBasedStateDefinition");
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class SetClientExtensionActionReader : XmlObjectReader<SetClientExtensionAction>
	{
		private ClientExtensionReader clientExtensionReader;

		public SetClientExtensionActionReader(string elementName) : base(elementName)
		{
		}

		public static SetClientExtensionActionReader GetReader(string elementName)
		{
			SetClientExtensionActionReader instance = XmlReaderCache.Find<SetClientExtensionActionReader>(elementName);
			if (instance == null)
			{
				instance = new SetClientExtensionActionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, SetClientExtensionAction target)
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
					switch (reader.LocalName)
					{
					case "ClientExtension":
						clientExtensionReader = ClientExtensionReader.GetReader("ClientExtension");
						target.ClientExtension = clientExtensionReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ClientExtension");
						break;
					case "ActionId":
						// SetClientExtensionActionIdTypeParser.Parse maps the text to the action value. ReadContentAsString takes the
						// element's content as the raw string.
						target.ActionId = SetClientExtensionActionIdTypeParser.Parse(reader.ReadContentAsString());
						break;
					case "ExtensionId":
						target.ExtensionId = reader.ReadContentAsString();
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class GetClientExtensionUserParametersReader : XmlObjectReader<GetClientExtensionUserParameters>
	{
		public GetClientExtensionUserParametersReader(string elementName) : base(elementName)
		{
		}

		public static GetClientExtensionUserParametersReader GetReader(string elementName)
		{
			GetClientExtensionUserParametersReader instance = XmlReaderCache.Find<GetClientExtensionUserParametersReader>(elementName);
			if (instance == null)
			{
				instance = new GetClientExtensionUserParametersReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Each extension list is read with its own subtree reader. If the element has no String
		/// children, the field gets an empty array rather than null.
		/// </summary>
		public override void Read(XmlReader reader, GetClientExtensionUserParameters target)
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
					switch (reader.LocalName)
					{
					case "UserEnabledExtensions":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "String")
							{
								xmlReader.Read();
								string item = xmlReader.Value;
								list.Add(item);
							}
							Advance(xmlReader);
						}
						// Repeated String entries are all kept in document order. Duplicates are
						// not merged.
						target.UserEnabledExtensions = list.ToArray();
						break;
					}
					case "UserDisabledExtensions":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "String")
							{
								xmlReader.Read();
								string item = xmlReader.Value;
								list.Add(item);
							}
							Advance(xmlReader);
						}
						target.UserDisabledExtensions = list.ToArray();
						break;
					}
					case "UserId":
						target.UserId = reader.ReadContentAsString();
						break;
					case "EnabledOnly":
						// Unlike Convert.ToBoolean, ReadContentAsBoolean follows xs:boolean, so
						// "1" and "0" are accepted here.
						target.EnabledOnly = reader.ReadContentAsBoolean();
						// T marks that EnabledOnly was present, because A alone cannot tell an
						// absent value from false.
						target.EnabledOnlySpecified = true;
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class ConversationRequestReader : XmlObjectReader<ConversationRequestType>
	{
		private ItemIdReader conversationIdReader;

		public ConversationRequestReader(string elementName) : base(elementName)
		{
		}

		public static ConversationRequestReader GetReader(string elementName)
		{
			ConversationRequestReader instance = XmlReaderCache.Find<ConversationRequestReader>(elementName);
			if (instance == null)
			{
				instance = new ConversationRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ConversationRequestType target)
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
					switch (reader.LocalName)
					{
					case "ConversationId":
						conversationIdReader = ItemIdReader.GetReader("ConversationId");
						target.ConversationId = conversationIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ConversationId");
						break;
					case "SyncState":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string input = reader.Value;
							// Text that is not valid Base64 throws FormatException. An empty
							// SyncState element leaves C unchanged, not set to an empty array.
							target.SyncState = Convert.FromBase64String(input);
						}
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class PreviewItemResponseShapeReader : XmlObjectReader<PreviewItemResponseShapeType>
	{
		private PathToExtendedFieldReader extendedFieldReader;

		public PreviewItemResponseShapeReader(string elementName) : base(elementName)
		{
		}

		public static PreviewItemResponseShapeReader GetReader(string elementName)
		{
			PreviewItemResponseShapeReader instance = XmlReaderCache.Find<PreviewItemResponseShapeReader>(elementName);
			if (instance == null)
			{
				instance = new PreviewItemResponseShapeReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PreviewItemResponseShapeType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "BaseShape":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// PreviewItemBaseShapeTypeParser.Parse maps the text to the base shape value. Only the first text
							// node is passed to it.
							target.BaseShape = PreviewItemBaseShapeTypeParser.Parse(reader.Value);
						}
						break;
					case "AdditionalProperties":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<PathToExtendedField> list = new List<PathToExtendedField>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "ExtendedFieldURI")
							{
								extendedFieldReader = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
								// Each ExtendedFieldURI gets its own subtree reader, so reading
								// one field cannot run into the next sibling.
								list.Add(extendedFieldReader.Read(xmlReader.ReadSubtree()));
								SkipToEndElement(reader, "ExtendedFieldURI");
							}
							Advance(xmlReader);
						}
						// The array keeps the document order of the ExtendedFieldURI entries. If
						// none are present it is empty.
						target.AdditionalProperties = list.ToArray();
						break;
					}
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

	internal class RuleOperationReader : XmlObjectReader
	{
		public RuleOperationReader(string elementName) : base(elementName)
		{
		}

		public static RuleOperationReader GetReader(string elementName)
		{
			RuleOperationReader instance = XmlReaderCache.Find<RuleOperationReader>(elementName);
			if (instance == null)
			{
				instance = new RuleOperationReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// This declares a new Read and does not override one, so it reads as an RuleOperationType only through an
		/// RuleOperationReader reference. It walks the nodes and consumes them without setting anything.
		/// </summary>
		public void Read(XmlReader reader, RuleOperationType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	internal class DeleteRuleOperationReader : XmlObjectReader<DeleteRuleOperationType>
	{
		private RuleOperationReader baseReader;

		public DeleteRuleOperationReader(string elementName) : base(elementName)
		{
			baseReader = RuleOperationReader.GetReader(null);
		}

		public static DeleteRuleOperationReader GetReader(string elementName)
		{
			DeleteRuleOperationReader instance = XmlReaderCache.Find<DeleteRuleOperationReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteRuleOperationReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DeleteRuleOperationType target)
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
					if (reader.LocalName == "RuleId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.RuleId = reader.Value;
						}
					}
					else
					{
						// Any element other than RuleId goes to the shared RuleOperationReader reader, which only
						// consumes it.
						baseReader.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class SetRuleOperationReader : XmlObjectReader<SetRuleOperationType>
	{
		private RuleOperationReader baseReader;

		private RuleReader ruleReader;

		public SetRuleOperationReader(string elementName) : base(elementName)
		{
			baseReader = RuleOperationReader.GetReader(null);
		}

		public static SetRuleOperationReader GetReader(string elementName)
		{
			SetRuleOperationReader instance = XmlReaderCache.Find<SetRuleOperationReader>(elementName);
			if (instance == null)
			{
				instance = new SetRuleOperationReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, SetRuleOperationType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "Rule")
					{
						ruleReader = RuleReader.GetReader("Rule");
						// Only one rule is kept. Another Rule element in the same message would
						// replace C.
						target.Rule = ruleReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Rule");
					}
					else
					{
						baseReader.Read(reader, target);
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

	internal class CreateRuleOperationReader : XmlObjectReader<CreateRuleOperationType>
	{
		private RuleOperationReader baseReader;

		private RuleReader ruleReader;

		public CreateRuleOperationReader(string elementName) : base(elementName)
		{
			baseReader = RuleOperationReader.GetReader(null);
		}

		public static CreateRuleOperationReader GetReader(string elementName)
		{
			CreateRuleOperationReader instance = XmlReaderCache.Find<CreateRuleOperationReader>(elementName);
			if (instance == null)
			{
				instance = new CreateRuleOperationReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, CreateRuleOperationType target)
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
					if (reader.LocalName == "Rule")
					{
						ruleReader = RuleReader.GetReader("Rule");
						target.Rule = ruleReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Rule");
					}
					else
					{
						baseReader.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class ConfigurationRequestDetailsReader : XmlObjectReader<ConfigurationRequestDetailsType>
	{
		private XmlElementReader valueReader;

		public ConfigurationRequestDetailsReader(string elementName) : base(elementName)
		{
			valueReader = XmlElementReader.GetReader(null);
		}

		public static ConfigurationRequestDetailsReader GetReader(string elementName)
		{
			ConfigurationRequestDetailsReader instance = XmlReaderCache.Find<ConfigurationRequestDetailsReader>(elementName);
			if (instance == null)
			{
				instance = new ConfigurationRequestDetailsReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ConfigurationRequestDetailsType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				// The value reader runs on each node the loop visits, so D ends up holding the
				// result of the last visit.
				target.D = valueReader.Read(reader);
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class ReminderItemActionReader : XmlObjectReader<ReminderItemActionType>
	{
		private ItemIdReader itemIdReader;

		public ReminderItemActionReader(string elementName) : base(elementName)
		{
		}

		public static ReminderItemActionReader GetReader(string elementName)
		{
			ReminderItemActionReader instance = XmlReaderCache.Find<ReminderItemActionReader>(elementName);
			if (instance == null)
			{
				instance = new ReminderItemActionReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ReminderItemActionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "ActionType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// ReminderActionTypeParser.Parse maps the text to the reminder action type.
							target.ActionType = ReminderActionTypeParser.Parse(reader.Value);
						}
						break;
					case "ItemId":
						itemIdReader = ItemIdReader.GetReader("ItemId");
						target.ItemId = itemIdReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ItemId");
						break;
					case "NewReminderTime":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The reminder time is kept as the raw string. No date parsing or
							// time-zone conversion happens here.
							target.NewReminderTime = reader.Value;
						}
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}

	internal class SuggestionsViewOptionsReader : XmlObjectReader<SuggestionsViewOptionsType>
	{
		private DurationReader timeWindowReader;

		public SuggestionsViewOptionsReader(string elementName) : base(elementName)
		{
		}

		public static SuggestionsViewOptionsReader GetReader(string elementName)
		{
			SuggestionsViewOptionsReader instance = XmlReaderCache.Find<SuggestionsViewOptionsReader>(elementName);
			if (instance == null)
			{
				instance = new SuggestionsViewOptionsReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, SuggestionsViewOptionsType target)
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
					switch (reader.LocalName)
					{
					case "GoodThreshold":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Convert.ToInt32 throws FormatException on non-numeric text and
							// OverflowException above 2,147,483,647. C records that the threshold
							// was present, because 0 is a valid value.
							target.GoodThreshold = Convert.ToInt32(reader.Value);
							target.GoodThresholdSpecified = true;
						}
						break;
					case "MaximumResultsByDay":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The A flag goes with O. Each numeric option has its own presence
							// flag, so zero stays apart from absent.
							target.MaximumResultsByDay = Convert.ToInt32(reader.Value);
							target.MaximumResultsByDaySpecified = true;
						}
						break;
					case "MaximumNonWorkHourResultsByDay":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.MaximumNonWorkHourResultsByDay = Convert.ToInt32(reader.Value);
							target.MaximumNonWorkHourResultsByDaySpecified = true;
						}
						break;
					case "MeetingDurationInMinutes":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Duration is in whole minutes, so "90" means an hour and a half.
							target.MeetingDurationInMinutes = Convert.ToInt32(reader.Value);
							target.MeetingDurationInMinutesSpecified = true;
						}
						break;
					case "MinimumSuggestionQuality":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// SuggestionQualityTextParser.Parse maps the text to the quality level. L marks that it was
							// present.
							target.MinimumSuggestionQuality = SuggestionQualityTextParser.Parse(reader.Value);
							target.MinimumSuggestionQualitySpecified = true;
						}
						break;
					case "DetailedSuggestionsWindow":
						timeWindowReader = DurationReader.GetReader("DetailedSuggestionsWindow");
						// The window is read by a shared DurationReader cached under this element
						// name.
						target.DetailedSuggestionsWindow = timeWindowReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DetailedSuggestionsWindow");
						break;
					case "CurrentMeetingTime":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Parsed with the current culture, as OccurrenceDate is. Z marks
							// presence because DateTime cannot be null.
							target.CurrentMeetingTime = Convert.ToDateTime(reader.Value);
							target.CurrentMeetingTimeSpecified = true;
						}
						break;
					case "GlobalObjectId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The global object id is kept as text exactly as sent.
							target.GlobalObjectId = reader.Value;
						}
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class FreeBusyViewOptionsReader : XmlObjectReader<FreeBusyViewOptionsType>
	{
		private DurationReader timeWindowReader;

		public FreeBusyViewOptionsReader(string elementName) : base(elementName)
		{
		}

		public static FreeBusyViewOptionsReader GetReader(string elementName)
		{
			FreeBusyViewOptionsReader instance = XmlReaderCache.Find<FreeBusyViewOptionsReader>(elementName);
			if (instance == null)
			{
				instance = new FreeBusyViewOptionsReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, FreeBusyViewOptionsType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "TimeWindow":
						timeWindowReader = DurationReader.GetReader("TimeWindow");
						target.TimeWindow = timeWindowReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "TimeWindow");
						break;
					case "MergedFreeBusyIntervalInMinutes":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The interval is in minutes. O records presence, so an explicit 0
							// stays apart from a missing element.
							target.MergedFreeBusyIntervalInMinutes = Convert.ToInt32(reader.Value);
							target.MergedFreeBusyIntervalInMinutesSpecified = true;
						}
						break;
					case "RequestedView":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// FreeBusyViewTypeParser.Parse maps the text to the requested view. T marks that a view was
							// given.
							target.RequestedView = FreeBusyViewTypeParser.Parse(reader.Value);
							target.RequestedViewSpecified = true;
						}
						break;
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

	internal class MailboxEmailAddressReader : XmlObjectReader<EmailAddress>
	{
		public MailboxEmailAddressReader(string elementName) : base(elementName)
		{
		}

		public static MailboxEmailAddressReader GetReader(string elementName)
		{
			MailboxEmailAddressReader instance = XmlReaderCache.Find<MailboxEmailAddressReader>(elementName);
			if (instance == null)
			{
				instance = new MailboxEmailAddressReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads an address element with name, address and routing type. Each value stays null when
		/// its element is missing or self-closing.
		/// </summary>
		public override void Read(XmlReader reader, EmailAddress target)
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
					switch (reader.LocalName)
					{
					case "Name":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.Name = reader.Value;
						}
						break;
					case "Address":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.Address = reader.Value;
						}
						break;
					case "RoutingType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.RoutingType = reader.Value;
						}
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	internal class MailboxDataReader : XmlObjectReader<MailboxDataType>
	{
		private MailboxEmailAddressReader emailReader;

		public MailboxDataReader(string elementName) : base(elementName)
		{
		}

		public static MailboxDataReader GetReader(string elementName)
		{
			MailboxDataReader instance = XmlReaderCache.Find<MailboxDataReader>(elementName);
			if (instance == null)
			{
				instance = new MailboxDataReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, MailboxDataType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "Email":
						emailReader = MailboxEmailAddressReader.GetReader("Email");
						// The nested address is read through the cached MailboxEmailAddressReader for "Email" and then
						// stored whole in Email.
						target.Email = emailReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Email");
						break;
					case "AttendeeType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// MeetingAttendeeTypeParser.Parse maps the text to the attendee type. No presence flag is set,
							// so a missing element leaves C at its default.
							target.AttendeeType = MeetingAttendeeTypeParser.Parse(reader.Value);
						}
						break;
					case "ExcludeConflicts":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Only "True" or "False" are accepted. A marks that ExcludeConflicts
							// was actually sent.
							target.ExcludeConflicts = Convert.ToBoolean(reader.Value);
							target.ExcludeConflictsSpecified = true;
						}
						break;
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
