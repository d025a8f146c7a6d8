using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Rebex.Exchange
{
	internal class KJC : BE<MEY>
	{
		private SAC baseReader;

		public KJC(string elementName) : base(elementName)
		{
			baseReader = SAC.UE(null);
		}

		/// <summary>
		/// Readers are cached per element name. The first call creates and registers one, and later
		/// calls return that same instance, so no reader may keep state between calls.
		/// </summary>
		public static KJC UE(string elementName)
		{
			KJC instance = ZE.R<KJC>(elementName);
			if (instance == null)
			{
				instance = new KJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Each named child element is handed to the shared SAC reader against the same target. The
		/// loop ends when RE reports nothing more to read.
		/// </summary>
		public override void WE(XmlReader reader, MEY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}

	internal class UJC : BE<DSY>
	{
		private SAC baseReader;

		public UJC(string elementName) : base(elementName)
		{
			baseReader = SAC.UE(null);
		}

		public static UJC UE(string elementName)
		{
			UJC instance = ZE.R<UJC>(elementName);
			if (instance == null)
			{
				instance = new UJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, DSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}

	internal class GJC : BE<CSY>
	{
		private SAC baseReader;

		public GJC(string elementName) : base(elementName)
		{
			baseReader = SAC.UE(null);
		}

		public static GJC UE(string elementName)
		{
			GJC instance = ZE.R<GJC>(elementName);
			if (instance == null)
			{
				instance = new GJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, CSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class LJC : BE<WSY>
	{
		private SAC baseReader;

		public LJC(string elementName) : base(elementName)
		{
			baseReader = SAC.UE(null);
		}

		public static LJC UE(string elementName)
		{
			LJC instance = ZE.R<LJC>(elementName);
			if (instance == null)
			{
				instance = new LJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, WSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class NJC : BE<YSY>
	{
		private SAC baseReader;

		public NJC(string elementName) : base(elementName)
		{
			baseReader = SAC.UE(null);
		}

		public static NJC UE(string elementName)
		{
			NJC instance = ZE.R<NJC>(elementName);
			if (instance == null)
			{
				instance = new NJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, YSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class EJC : BE<OSY>
	{
		private SAC baseReader;

		public EJC(string elementName) : base(elementName)
		{
			baseReader = SAC.UE(null);
		}

		public static EJC UE(string elementName)
		{
			EJC instance = ZE.R<EJC>(elementName);
			if (instance == null)
			{
				instance = new EJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, OSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class SJC : BE<ASY>
	{
		public SJC(string elementName) : base(elementName)
		{
		}

		public static SJC UE(string elementName)
		{
			SJC instance = ZE.R<SJC>(elementName);
			if (instance == null)
			{
				instance = new SJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Base reader that only moves through the element and sets nothing. Derived readers pass
		/// it the children they do not know.
		/// </summary>
		public override void WE(XmlReader reader, ASY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class VJC : BE<TSY>
	{
		private SJC baseReader;

		public VJC(string elementName) : base(elementName)
		{
			baseReader = SJC.UE(null);
		}

		public static VJC UE(string elementName)
		{
			VJC instance = ZE.R<VJC>(elementName);
			if (instance == null)
			{
				instance = new VJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads the location-specific fields and passes every other element to the shared SJC
		/// reader, which skips it.
		/// </summary>
		public override void WE(XmlReader reader, TSY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
						target.D = reader.Value;
						break;
					case "AttendeeLocation":
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						target.C = reader.Value;
						break;
					default:
						baseReader.WE(reader, target);
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class ZJC : BE<JSY>
	{
		private SJC baseReader;

		public ZJC(string elementName) : base(elementName)
		{
			baseReader = SJC.UE(null);
		}

		public static ZJC UE(string elementName)
		{
			ZJC instance = ZE.R<ZJC>(elementName);
			if (instance == null)
			{
				instance = new ZJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, JSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}

	internal class HJC : BE<RSY>
	{
		private SJC baseReader;

		public HJC(string elementName) : base(elementName)
		{
			baseReader = SJC.UE(null);
		}

		public static HJC UE(string elementName)
		{
			HJC instance = ZE.R<HJC>(elementName);
			if (instance == null)
			{
				instance = new HJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, RSY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
						target.O = Convert.ToDateTime(reader.Value);
						break;
					case "IsOccurrencePresent":
						if (reader.IsEmptyElement)
						{
							break;
						}
						reader.Read();
						// Convert.ToBoolean takes only "True" or "False", in any case. The
						// xs:boolean forms "1" and "0" throw FormatException here.
						target.A = Convert.ToBoolean(reader.Value);
						// T records that the flag was actually sent, so a missing element can be
						// told apart from an explicit false.
						target.T = true;
						break;
					default:
						baseReader.WE(reader, target);
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class PJC : BE<QSY>
	{
		private ZJC deleteFromFolderReader;

		private HJC deletedOccurrenceReader;

		private VJC locationBasedReader;

		public PJC(string elementName) : base(elementName)
		{
		}

		public static PJC UE(string elementName)
		{
			PJC instance = ZE.R<PJC>(elementName);
			if (instance == null)
			{
				instance = new PJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// All three definition kinds write to the same field D. If the message holds more than
		/// one, the last one read wins.
		/// </summary>
		public override void WE(XmlReader reader, QSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "DeleteFromFolderStateDefinition":
						// UE returns a cached instance per element name, so this field only keeps
						// the most recent reader. It holds no per-call state.
						deleteFromFolderReader = ZJC.UE("DeleteFromFolderStateDefinition");
						// The subtree reader covers only this element. TE then runs on the outer
						// reader with the same element name before the loop moves on.
						target.D = deleteFromFolderReader.WE(reader.ReadSubtree());
						TE(reader, "DeleteFromFolderStateDefinition");
						break;
					case "DeletedOccurrenceStateDefinition":
						deletedOccurrenceReader = HJC.UE("DeletedOccurrenceStateDefinition");
						target.D = deletedOccurrenceReader.WE(reader.ReadSubtree());
						TE(reader, "DeletedOccurrenceStateDefinition");
						break;
					case "LocationBasedStateDefinition":
						locationBasedReader = VJC.UE("LocationBasedStateDefinition");
						target.D = locationBasedReader.WE(reader.ReadSubtree());
						TE(reader, "LocationBasedStateDefinition");
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class IJC : BE<KSY>
	{
		private GH clientExtensionReader;

		public IJC(string elementName) : base(elementName)
		{
		}

		public static IJC UE(string elementName)
		{
			IJC instance = ZE.R<IJC>(elementName);
			if (instance == null)
			{
				instance = new IJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, KSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "ClientExtension":
						clientExtensionReader = GH.UE("ClientExtension");
						target.D = clientExtensionReader.WE(reader.ReadSubtree());
						TE(reader, "ClientExtension");
						break;
					case "ActionId":
						// SetClientExtensionActionIdTypeParser.Parse maps the text to the action value. ReadContentAsString takes the
						// element's content as the raw string.
						target.C = SetClientExtensionActionIdTypeParser.Parse(reader.ReadContentAsString());
						break;
					case "ExtensionId":
						target.O = reader.ReadContentAsString();
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class BJC : BE<USY>
	{
		public BJC(string elementName) : base(elementName)
		{
		}

		public static BJC UE(string elementName)
		{
			BJC instance = ZE.R<BJC>(elementName);
			if (instance == null)
			{
				instance = new BJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Each extension list is read with its own subtree reader. If the element has no String
		/// children, the field gets an empty array rather than null.
		/// </summary>
		public override void WE(XmlReader reader, USY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "String")
							{
								xmlReader.Read();
								string item = xmlReader.Value;
								list.Add(item);
							}
							AE(xmlReader);
						}
						// Repeated String entries are all kept in document order. Duplicates are
						// not merged.
						target.D = list.ToArray();
						break;
					}
					case "UserDisabledExtensions":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "String")
							{
								xmlReader.Read();
								string item = xmlReader.Value;
								list.Add(item);
							}
							AE(xmlReader);
						}
						target.C = list.ToArray();
						break;
					}
					case "UserId":
						target.O = reader.ReadContentAsString();
						break;
					case "EnabledOnly":
						// Unlike Convert.ToBoolean, ReadContentAsBoolean follows xs:boolean, so
						// "1" and "0" are accepted here.
						target.A = reader.ReadContentAsBoolean();
						// T marks that EnabledOnly was present, because A alone cannot tell an
						// absent value from false.
						target.T = true;
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class FJC : BE<GSY>
	{
		private JS conversationIdReader;

		public FJC(string elementName) : base(elementName)
		{
		}

		public static FJC UE(string elementName)
		{
			FJC instance = ZE.R<FJC>(elementName);
			if (instance == null)
			{
				instance = new FJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, GSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "ConversationId":
						conversationIdReader = JS.UE("ConversationId");
						target.D = conversationIdReader.WE(reader.ReadSubtree());
						TE(reader, "ConversationId");
						break;
					case "SyncState":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string input = reader.Value;
							// Text that is not valid Base64 throws FormatException. An empty
							// SyncState element leaves C unchanged, not set to an empty array.
							target.C = Convert.FromBase64String(input);
						}
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class XJC : BE<LSY>
	{
		private XV extendedFieldReader;

		public XJC(string elementName) : base(elementName)
		{
		}

		public static XJC UE(string elementName)
		{
			XJC instance = ZE.R<XJC>(elementName);
			if (instance == null)
			{
				instance = new XJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, LSY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = PreviewItemBaseShapeTypeParser.Parse(reader.Value);
						}
						break;
					case "AdditionalProperties":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<PathToExtendedField> list = new List<PathToExtendedField>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "ExtendedFieldURI")
							{
								extendedFieldReader = XV.UE("ExtendedFieldURI");
								// Each ExtendedFieldURI gets its own subtree reader, so reading
								// one field cannot run into the next sibling.
								list.Add(extendedFieldReader.WE(xmlReader.ReadSubtree()));
								TE(reader, "ExtendedFieldURI");
							}
							AE(xmlReader);
						}
						// The array keeps the document order of the ExtendedFieldURI entries. If
						// none are present it is empty.
						target.C = list.ToArray();
						break;
					}
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	internal class MJC : HE
	{
		public MJC(string elementName) : base(elementName)
		{
		}

		public static MJC UE(string elementName)
		{
			MJC instance = ZE.R<MJC>(elementName);
			if (instance == null)
			{
				instance = new MJC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// This declares a new WE and does not override one, so it reads as an NSY only through an
		/// MJC reference. It walks the nodes and consumes them without setting anything.
		/// </summary>
		public void WE(XmlReader reader, NSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	internal class DRC : BE<ESY>
	{
		private MJC baseReader;

		public DRC(string elementName) : base(elementName)
		{
			baseReader = MJC.UE(null);
		}

		public static DRC UE(string elementName)
		{
			DRC instance = ZE.R<DRC>(elementName);
			if (instance == null)
			{
				instance = new DRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, ESY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = reader.Value;
						}
					}
					else
					{
						// Any element other than RuleId goes to the shared MJC reader, which only
						// consumes it.
						baseReader.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class CRC : BE<SSY>
	{
		private MJC baseReader;

		private HX ruleReader;

		public CRC(string elementName) : base(elementName)
		{
			baseReader = MJC.UE(null);
		}

		public static CRC UE(string elementName)
		{
			CRC instance = ZE.R<CRC>(elementName);
			if (instance == null)
			{
				instance = new CRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, SSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "Rule")
					{
						ruleReader = HX.UE("Rule");
						// Only one rule is kept. Another Rule element in the same message would
						// replace C.
						target.C = ruleReader.WE(reader.ReadSubtree());
						TE(reader, "Rule");
					}
					else
					{
						baseReader.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	internal class WRC : BE<VSY>
	{
		private MJC baseReader;

		private HX ruleReader;

		public WRC(string elementName) : base(elementName)
		{
			baseReader = MJC.UE(null);
		}

		public static WRC UE(string elementName)
		{
			WRC instance = ZE.R<WRC>(elementName);
			if (instance == null)
			{
				instance = new WRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, VSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "Rule")
					{
						ruleReader = HX.UE("Rule");
						target.C = ruleReader.WE(reader.ReadSubtree());
						TE(reader, "Rule");
					}
					else
					{
						baseReader.WE(reader, target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class YRC : BE<ZSY>
	{
		private XE valueReader;

		public YRC(string elementName) : base(elementName)
		{
			valueReader = XE.UE(null);
		}

		public static YRC UE(string elementName)
		{
			YRC instance = ZE.R<YRC>(elementName);
			if (instance == null)
			{
				instance = new YRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, ZSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				// The value reader runs on each node the loop visits, so D ends up holding the
				// result of the last visit.
				target.D = valueReader.WE(reader);
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class ORC : BE<HSY>
	{
		private JS itemIdReader;

		public ORC(string elementName) : base(elementName)
		{
		}

		public static ORC UE(string elementName)
		{
			ORC instance = ZE.R<ORC>(elementName);
			if (instance == null)
			{
				instance = new ORC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, HSY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = ReminderActionTypeParser.Parse(reader.Value);
						}
						break;
					case "ItemId":
						itemIdReader = JS.UE("ItemId");
						target.C = itemIdReader.WE(reader.ReadSubtree());
						TE(reader, "ItemId");
						break;
					case "NewReminderTime":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The reminder time is kept as the raw string. No date parsing or
							// time-zone conversion happens here.
							target.O = reader.Value;
						}
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
				{
					break;
				}
			}
		}
	}

	internal class ARC : BE<PSY>
	{
		private SYC timeWindowReader;

		public ARC(string elementName) : base(elementName)
		{
		}

		public static ARC UE(string elementName)
		{
			ARC instance = ZE.R<ARC>(elementName);
			if (instance == null)
			{
				instance = new ARC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, PSY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = Convert.ToInt32(reader.Value);
							target.C = true;
						}
						break;
					case "MaximumResultsByDay":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The A flag goes with O. Each numeric option has its own presence
							// flag, so zero stays apart from absent.
							target.O = Convert.ToInt32(reader.Value);
							target.A = true;
						}
						break;
					case "MaximumNonWorkHourResultsByDay":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.T = Convert.ToInt32(reader.Value);
							target.J = true;
						}
						break;
					case "MeetingDurationInMinutes":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Duration is in whole minutes, so "90" means an hour and a half.
							target.R = Convert.ToInt32(reader.Value);
							target.Q = true;
						}
						break;
					case "MinimumSuggestionQuality":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// GZC.D maps the text to the quality level. L marks that it was
							// present.
							target.U = GZC.D(reader.Value);
							target.L = true;
						}
						break;
					case "DetailedSuggestionsWindow":
						timeWindowReader = SYC.UE("DetailedSuggestionsWindow");
						// The window is read by a shared SYC reader cached under this element
						// name.
						target.N = timeWindowReader.WE(reader.ReadSubtree());
						TE(reader, "DetailedSuggestionsWindow");
						break;
					case "CurrentMeetingTime":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Parsed with the current culture, as OccurrenceDate is. Z marks
							// presence because DateTime cannot be null.
							target.V = Convert.ToDateTime(reader.Value);
							target.Z = true;
						}
						break;
					case "GlobalObjectId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The global object id is kept as text exactly as sent.
							target.I = reader.Value;
						}
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class TRC : BE<ISY>
	{
		private SYC timeWindowReader;

		public TRC(string elementName) : base(elementName)
		{
		}

		public static TRC UE(string elementName)
		{
			TRC instance = ZE.R<TRC>(elementName);
			if (instance == null)
			{
				instance = new TRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, ISY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "TimeWindow":
						timeWindowReader = SYC.UE("TimeWindow");
						target.D = timeWindowReader.WE(reader.ReadSubtree());
						TE(reader, "TimeWindow");
						break;
					case "MergedFreeBusyIntervalInMinutes":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The interval is in minutes. O records presence, so an explicit 0
							// stays apart from a missing element.
							target.C = Convert.ToInt32(reader.Value);
							target.O = true;
						}
						break;
					case "RequestedView":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// FreeBusyViewTypeParser.Parse maps the text to the requested view. T marks that a view was
							// given.
							target.A = FreeBusyViewTypeParser.Parse(reader.Value);
							target.T = true;
						}
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	internal class JRC : BE<BSY>
	{
		public JRC(string elementName) : base(elementName)
		{
		}

		public static JRC UE(string elementName)
		{
			JRC instance = ZE.R<JRC>(elementName);
			if (instance == null)
			{
				instance = new JRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads an address element with name, address and routing type. Each value stays null when
		/// its element is missing or self-closing.
		/// </summary>
		public override void WE(XmlReader reader, BSY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = reader.Value;
						}
						break;
					case "Address":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.C = reader.Value;
						}
						break;
					case "RoutingType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.O = reader.Value;
						}
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}

	internal class RRC : BE<FSY>
	{
		private JRC emailReader;

		public RRC(string elementName) : base(elementName)
		{
		}

		public static RRC UE(string elementName)
		{
			RRC instance = ZE.R<RRC>(elementName);
			if (instance == null)
			{
				instance = new RRC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, FSY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "Email":
						emailReader = JRC.UE("Email");
						// The nested address is read through the cached JRC for "Email" and then
						// stored whole in D.
						target.D = emailReader.WE(reader.ReadSubtree());
						TE(reader, "Email");
						break;
					case "AttendeeType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// MeetingAttendeeTypeParser.Parse maps the text to the attendee type. No presence flag is set,
							// so a missing element leaves C at its default.
							target.C = MeetingAttendeeTypeParser.Parse(reader.Value);
						}
						break;
					case "ExcludeConflicts":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Only "True" or "False" are accepted. A marks that ExcludeConflicts
							// was actually sent.
							target.O = Convert.ToBoolean(reader.Value);
							target.A = true;
						}
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
