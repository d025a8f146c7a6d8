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

	internal class SJC : XmlObjectReader<ASY>
	{
		public SJC(string elementName) : base(elementName)
		{
		}

		public static SJC GetReader(string elementName)
		{
			SJC instance = XmlReaderCache.Find<SJC>(elementName);
			if (instance == null)
			{
				instance = new SJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Base reader that only moves through the element and sets nothing. Derived readers pass
		/// it the children they do not know.
		/// </summary>
		public override void Read(XmlReader reader, ASY target)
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

	internal class VJC : XmlObjectReader<TSY>
	{
		private SJC baseReader;

		public VJC(string elementName) : base(elementName)
		{
			baseReader = SJC.GetReader(null);
		}

		public static VJC GetReader(string elementName)
		{
			VJC instance = XmlReaderCache.Find<VJC>(elementName);
			if (instance == null)
			{
				instance = new VJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads the location-specific fields and passes every other element to the shared SJC
		/// reader, which skips it.
		/// </summary>
		public override void Read(XmlReader reader, TSY target)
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

	internal class ZJC : XmlObjectReader<JSY>
	{
		private SJC baseReader;

		public ZJC(string elementName) : base(elementName)
		{
			baseReader = SJC.GetReader(null);
		}

		public static ZJC GetReader(string elementName)
		{
			ZJC instance = XmlReaderCache.Find<ZJC>(elementName);
			if (instance == null)
			{
				instance = new ZJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, JSY target)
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

	internal class HJC : XmlObjectReader<RSY>
	{
		private SJC baseReader;

		public HJC(string elementName) : base(elementName)
		{
			baseReader = SJC.GetReader(null);
		}

		public static HJC GetReader(string elementName)
		{
			HJC instance = XmlReaderCache.Find<HJC>(elementName);
			if (instance == null)
			{
				instance = new HJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, RSY target)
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

	internal class PJC : XmlObjectReader<QSY>
	{
		private ZJC deleteFromFolderReader;

		private HJC deletedOccurrenceReader;

		private VJC locationBasedReader;

		public PJC(string elementName) : base(elementName)
		{
		}

		public static PJC GetReader(string elementName)
		{
			PJC instance = XmlReaderCache.Find<PJC>(elementName);
			if (instance == null)
			{
				instance = new PJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// All three definition kinds write to the same field D. If the message holds more than
		/// one, the last one read wins.
		/// </summary>
		public override void Read(XmlReader reader, QSY target)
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
						deleteFromFolderReader = ZJC.GetReader("DeleteFromFolderStateDefinition");
						// The subtree reader covers only this element. SkipToEndElement then runs on the outer
						// reader with the same element name before the loop moves on.
						target.D = deleteFromFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DeleteFromFolderStateDefinition");
						break;
					case "DeletedOccurrenceStateDefinition":
						deletedOccurrenceReader = HJC.GetReader("DeletedOccurrenceStateDefinition");
						target.D = deletedOccurrenceReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DeletedOccurrenceStateDefinition");
						break;
					case "LocationBasedStateDefinition":
						locationBasedReader = VJC.GetReader("LocationBasedStateDefinition");
						target.D = locationBasedReader.Read(reader.ReadSubtree());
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

	internal class IJC : XmlObjectReader<KSY>
	{
		private ClientExtensionReader clientExtensionReader;

		public IJC(string elementName) : base(elementName)
		{
		}

		public static IJC GetReader(string elementName)
		{
			IJC instance = XmlReaderCache.Find<IJC>(elementName);
			if (instance == null)
			{
				instance = new IJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, KSY target)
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

	internal class BJC : XmlObjectReader<USY>
	{
		public BJC(string elementName) : base(elementName)
		{
		}

		public static BJC GetReader(string elementName)
		{
			BJC instance = XmlReaderCache.Find<BJC>(elementName);
			if (instance == null)
			{
				instance = new BJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Each extension list is read with its own subtree reader. If the element has no String
		/// children, the field gets an empty array rather than null.
		/// </summary>
		public override void Read(XmlReader reader, USY target)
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

	internal class FJC : XmlObjectReader<GSY>
	{
		private ItemIdReader conversationIdReader;

		public FJC(string elementName) : base(elementName)
		{
		}

		public static FJC GetReader(string elementName)
		{
			FJC instance = XmlReaderCache.Find<FJC>(elementName);
			if (instance == null)
			{
				instance = new FJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, GSY target)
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

	internal class XJC : XmlObjectReader<LSY>
	{
		private PathToExtendedFieldReader extendedFieldReader;

		public XJC(string elementName) : base(elementName)
		{
		}

		public static XJC GetReader(string elementName)
		{
			XJC instance = XmlReaderCache.Find<XJC>(elementName);
			if (instance == null)
			{
				instance = new XJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, LSY target)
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

	internal class MJC : XmlObjectReader
	{
		public MJC(string elementName) : base(elementName)
		{
		}

		public static MJC GetReader(string elementName)
		{
			MJC instance = XmlReaderCache.Find<MJC>(elementName);
			if (instance == null)
			{
				instance = new MJC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// This declares a new Read and does not override one, so it reads as an NSY only through an
		/// MJC reference. It walks the nodes and consumes them without setting anything.
		/// </summary>
		public void Read(XmlReader reader, NSY target)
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

	internal class DRC : XmlObjectReader<ESY>
	{
		private MJC baseReader;

		public DRC(string elementName) : base(elementName)
		{
			baseReader = MJC.GetReader(null);
		}

		public static DRC GetReader(string elementName)
		{
			DRC instance = XmlReaderCache.Find<DRC>(elementName);
			if (instance == null)
			{
				instance = new DRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ESY target)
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
						// Any element other than RuleId goes to the shared MJC reader, which only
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

	internal class CRC : XmlObjectReader<SSY>
	{
		private MJC baseReader;

		private RuleReader ruleReader;

		public CRC(string elementName) : base(elementName)
		{
			baseReader = MJC.GetReader(null);
		}

		public static CRC GetReader(string elementName)
		{
			CRC instance = XmlReaderCache.Find<CRC>(elementName);
			if (instance == null)
			{
				instance = new CRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, SSY target)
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

	internal class WRC : XmlObjectReader<VSY>
	{
		private MJC baseReader;

		private RuleReader ruleReader;

		public WRC(string elementName) : base(elementName)
		{
			baseReader = MJC.GetReader(null);
		}

		public static WRC GetReader(string elementName)
		{
			WRC instance = XmlReaderCache.Find<WRC>(elementName);
			if (instance == null)
			{
				instance = new WRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, VSY target)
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

	internal class YRC : XmlObjectReader<ZSY>
	{
		private XmlElementReader valueReader;

		public YRC(string elementName) : base(elementName)
		{
			valueReader = XmlElementReader.GetReader(null);
		}

		public static YRC GetReader(string elementName)
		{
			YRC instance = XmlReaderCache.Find<YRC>(elementName);
			if (instance == null)
			{
				instance = new YRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ZSY target)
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

	internal class ORC : XmlObjectReader<HSY>
	{
		private ItemIdReader itemIdReader;

		public ORC(string elementName) : base(elementName)
		{
		}

		public static ORC GetReader(string elementName)
		{
			ORC instance = XmlReaderCache.Find<ORC>(elementName);
			if (instance == null)
			{
				instance = new ORC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, HSY target)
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

	internal class ARC : XmlObjectReader<PSY>
	{
		private DurationReader timeWindowReader;

		public ARC(string elementName) : base(elementName)
		{
		}

		public static ARC GetReader(string elementName)
		{
			ARC instance = XmlReaderCache.Find<ARC>(elementName);
			if (instance == null)
			{
				instance = new ARC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PSY target)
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
							// GZC.D maps the text to the quality level. L marks that it was
							// present.
							target.MinimumSuggestionQuality = GZC.Parse(reader.Value);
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

	internal class TRC : XmlObjectReader<ISY>
	{
		private DurationReader timeWindowReader;

		public TRC(string elementName) : base(elementName)
		{
		}

		public static TRC GetReader(string elementName)
		{
			TRC instance = XmlReaderCache.Find<TRC>(elementName);
			if (instance == null)
			{
				instance = new TRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, ISY target)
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

	internal class JRC : XmlObjectReader<BSY>
	{
		public JRC(string elementName) : base(elementName)
		{
		}

		public static JRC GetReader(string elementName)
		{
			JRC instance = XmlReaderCache.Find<JRC>(elementName);
			if (instance == null)
			{
				instance = new JRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads an address element with name, address and routing type. Each value stays null when
		/// its element is missing or self-closing.
		/// </summary>
		public override void Read(XmlReader reader, BSY target)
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

	internal class RRC : XmlObjectReader<FSY>
	{
		private JRC emailReader;

		public RRC(string elementName) : base(elementName)
		{
		}

		public static RRC GetReader(string elementName)
		{
			RRC instance = XmlReaderCache.Find<RRC>(elementName);
			if (instance == null)
			{
				instance = new RRC(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, FSY target)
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
						emailReader = JRC.GetReader("Email");
						// The nested address is read through the cached JRC for "Email" and then
						// stored whole in D.
						target.D = emailReader.Read(reader.ReadSubtree());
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
