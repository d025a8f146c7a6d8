/*
 * Turns XML response elements into typed objects: item and attachment identifiers, client intent,
 * PIN details, occurrence ranges, call summary counters and call data records. Each reader comes
 * from a static GetReader that looks it up in XmlReaderCache by name and creates and registers one
 * on a miss, so instances are shared between calls. Every Read walks nodes with the same loop and
 * copies matched names into the target. Nested elements are parsed by a child reader over
 * ReadSubtree, followed by SkipToEndElement. Unmatched names go to a base reader that fills the
 * same target, and repeated children are gathered in a List and stored as an array.
 */
using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Fills a GetClientIntentResponse. The ClientIntent child goes to ClientIntentReader and every
	/// other element goes to ResponseMessageReader, so one target receives both the common response
	/// fields and the intent.
	/// </summary>
	internal class GetClientIntentResponseMessageReader : XmlObjectReader<GetClientIntentResponse>
	{
		/// <summary>
		/// Fetched once in the constructor and kept for the life of this cached instance, so every
		/// Read call reuses the same base reader.
		/// </summary>
		private ResponseMessageReader baseParser;
		/// <summary>
		/// Assigned on each ClientIntent match rather than in the constructor, so it holds
		/// whichever instance the cache returned last.
		/// </summary>
		private ClientIntentReader intentParser;
		public GetClientIntentResponseMessageReader(string name) : base(name)
		{
			// Requested with a null name, whereas the child readers below are requested by their
			// element name.
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static GetClientIntentResponseMessageReader GetReader(string name)
		{
			// Lookup-then-create: on a miss a reader is built for this name and registered, so a
			// later call with the same name can find it instead of building another. Every
			// GetReader in this file has this shape.
			GetClientIntentResponseMessageReader parser = XmlReaderCache.Find<GetClientIntentResponseMessageReader>(name);
			if (parser == null)
			{
				parser = new GetClientIntentResponseMessageReader(name);
				// Add runs only after Find has returned null, so this method never registers a
				// second reader after the first lookup succeeds.
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, GetClientIntentResponse target)
		{
			// When IsAtStart reports true, the reader is advanced once before the loop. The first pass
			// then starts past the node IsAtStart examined.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			// All parsers share this loop shape. The node is handled, then Advance advances if NeedsAdvance is
			// set, then HasMoreNodes decides whether to continue.
			do
			{
				// Only element and attribute nodes are dispatched. Text, whitespace and end tags
				// fall straight through to the advance step.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "ClientIntent")
					{
						// The parser instance is fetched from the XmlReaderCache registry by element name. It
						// is created and registered on first use, so repeated calls reuse one
						// instance.
						intentParser = ClientIntentReader.GetReader("ClientIntent");
						// The ClientIntent element is parsed through its own subtree reader. SkipToEndElement
						// then realigns the outer reader at the element's end, so the outer loop
						// does not re-enter its children.
						target.ClientIntent = intentParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ClientIntent");
					}
					else
					{
						// Names not matched here go to the shared ResponseMessageReader, which fills the
						// common part of the target.
						baseParser.Read(reader, target);
					}
				}
				// NeedsAdvance is tested only after the node has been dispatched, so whatever the
				// handler did to the reader is already in effect when Advance runs.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads a ClientIntent. ItemId is parsed by ItemIdReader, and Intent, ItemVersion, WouldRepair
	/// and PredictedAction come from the text of their elements. There is no base reader, so any
	/// other name is passed over.
	/// </summary>
	internal class ClientIntentReader : XmlObjectReader<ClientIntent>
	{
		private ItemIdReader itemIdParser;
		public ClientIntentReader(string name) : base(name)
		{
		}
		public static ClientIntentReader GetReader(string name)
		{
			ClientIntentReader parser = XmlReaderCache.Find<ClientIntentReader>(name);
			if (parser == null)
			{
				parser = new ClientIntentReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, ClientIntent target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// Names are compared with ==, which is ordinal and case-sensitive, so an
					// element named "itemid" would not match.
					if (localName == "ItemId")
					{
						itemIdParser = ItemIdReader.GetReader("ItemId");
						// The subtree reader confines ItemIdReader to the ItemId element, so its
						// fallback to BaseItemIdReader cannot run past that element's end.
						target.ItemId = itemIdParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ItemId");
					}
					else if (localName == "Intent")
					{
						// An empty element such as <Intent/> has no text child, so the field keeps
						// whatever value it had. The same guard protects every text-valued field
						// in this file.
						if (!reader.IsEmptyElement)
						{
							// Moves from the start tag to its text child. For <Intent>3</Intent>,
							// reader.Value is then "3" and Intent becomes 3.
							reader.Read();
							string value = reader.Value;
							// Convert.ToInt32 throws FormatException for text such as "abc" and
							// OverflowException for "3000000000", which exceeds Int32 range. The
							// exception stops the read with later fields unset.
							target.Intent = Convert.ToInt32(value);
						}
					}
					else if (localName == "ItemVersion")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Same integer rule as Intent: "5" gives ItemVersion 5, and an empty
							// element leaves the previous value.
							target.ItemVersion = Convert.ToInt32(value);
						}
					}
					else if (localName == "WouldRepair")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToBoolean accepts "true" or "false" in any letter case, with
							// surrounding white space trimmed. Text such as "1" throws
							// FormatException.
							target.WouldRepair = Convert.ToBoolean(value);
						}
					}
					else if (localName == "PredictedAction")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The flag PredictedActionSpecified is set only once a PredictedAction value has been parsed.
							// This lets callers tell an absent action from a default enum value.
							target.PredictedAction = ClientIntentMeetingInquiryActionTypeTextParser.Parse(value);
							target.PredictedActionSpecified = true;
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
	/// <summary>
	/// Derives from the non-generic XmlObjectReader, and Read is a plain method taking a
	/// BaseItemId. Because of this, the id readers below can pass their own targets to it.
	/// </summary>
	internal class BaseItemIdReader : XmlObjectReader
	{
		public BaseItemIdReader(string name) : base(name)
		{
		}
		public static BaseItemIdReader GetReader(string name)
		{
			BaseItemIdReader parser = XmlReaderCache.Find<BaseItemIdReader>(name);
			if (parser == null)
			{
				parser = new BaseItemIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		/// <summary>
		/// Never reads a value or touches target. Each pass only calls Advance when NeedsAdvance is
		/// set, until HasMoreNodes ends the loop.
		/// </summary>
		public void Read(XmlReader reader, BaseItemId target)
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
	/// <summary>
	/// Reads Id and ChangeKey; any other name is handed to BaseItemIdReader with the same reader
	/// and target.
	/// </summary>
	internal class ItemIdReader : XmlObjectReader<ItemId>
	{
		private BaseItemIdReader baseParser;
		public ItemIdReader(string name) : base(name)
		{
			baseParser = BaseItemIdReader.GetReader(null);
		}
		public static ItemIdReader GetReader(string name)
		{
			ItemIdReader parser = XmlReaderCache.Find<ItemIdReader>(name);
			if (parser == null)
			{
				parser = new ItemIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, ItemId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "Id")
					{
						// ReadContentAsString returns the current node's content as text. On an
						// attribute node, that is the attribute value.
						target.Id = reader.ReadContentAsString();
					}
					else if (localName == "ChangeKey")
					{
						target.ChangeKey = reader.ReadContentAsString();
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Same layout as ItemIdReader, but the identifier is stored in OccurrenceId. ChangeKey is the
	/// only name it shares with ItemIdReader.
	/// </summary>
	internal class RecurringMasterItemIdReader : XmlObjectReader<RecurringMasterItemId>
	{
		private BaseItemIdReader baseParser;
		public RecurringMasterItemIdReader(string name) : base(name)
		{
			baseParser = BaseItemIdReader.GetReader(null);
		}
		public static RecurringMasterItemIdReader GetReader(string name)
		{
			RecurringMasterItemIdReader parser = XmlReaderCache.Find<RecurringMasterItemIdReader>(name);
			if (parser == null)
			{
				parser = new RecurringMasterItemIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, RecurringMasterItemId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "OccurrenceId")
					{
						target.OccurrenceId = reader.ReadContentAsString();
					}
					else if (localName == "ChangeKey")
					{
						target.ChangeKey = reader.ReadContentAsString();
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Reads RecurringMasterId, ChangeKey and the integer InstanceIndex; any other name falls to
	/// BaseItemIdReader.
	/// </summary>
	internal class OccurrenceItemIdReader : XmlObjectReader<OccurrenceItemId>
	{
		private BaseItemIdReader baseParser;
		public OccurrenceItemIdReader(string name) : base(name)
		{
			baseParser = BaseItemIdReader.GetReader(null);
		}
		public static OccurrenceItemIdReader GetReader(string name)
		{
			OccurrenceItemIdReader parser = XmlReaderCache.Find<OccurrenceItemIdReader>(name);
			if (parser == null)
			{
				parser = new OccurrenceItemIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, OccurrenceItemId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "RecurringMasterId")
					{
						target.RecurringMasterId = reader.ReadContentAsString();
					}
					else if (localName == "ChangeKey")
					{
						target.ChangeKey = reader.ReadContentAsString();
					}
					else if (localName == "InstanceIndex")
					{
						// ReadContentAsInt applies XML Schema integer rules, so "2" gives
						// InstanceIndex 2. Text such as "two", or a value beyond Int32 range,
						// throws instead of leaving the field unset.
						target.InstanceIndex = reader.ReadContentAsInt();
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Reads only RootItemId and RootItemChangeKey into its target, handing every other name to
	/// BaseItemIdReader.
	/// </summary>
	internal class RootItemIdReader : XmlObjectReader<WMW>
	{
		private BaseItemIdReader baseParser;
		public RootItemIdReader(string name) : base(name)
		{
			baseParser = BaseItemIdReader.GetReader(null);
		}
		public static RootItemIdReader GetReader(string name)
		{
			RootItemIdReader parser = XmlReaderCache.Find<RootItemIdReader>(name);
			if (parser == null)
			{
				parser = new RootItemIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, WMW target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "RootItemId")
					{
						target.RootItemId = reader.ReadContentAsString();
					}
					else if (localName == "RootItemChangeKey")
					{
						target.RootItemChangeKey = reader.ReadContentAsString();
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Reads a single Id value. Everything else goes to BaseItemIdReader, which only advances.
	/// </summary>
	internal class RequestAttachmentIdReader : XmlObjectReader<RequestAttachmentId>
	{
		private BaseItemIdReader baseParser;
		public RequestAttachmentIdReader(string name) : base(name)
		{
			baseParser = BaseItemIdReader.GetReader(null);
		}
		public static RequestAttachmentIdReader GetReader(string name)
		{
			RequestAttachmentIdReader parser = XmlReaderCache.Find<RequestAttachmentIdReader>(name);
			if (parser == null)
			{
				parser = new RequestAttachmentIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, RequestAttachmentId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					// Any name other than Id, including a null name, is passed to the BaseItemIdReader parser to
					// be skipped.
					if ((localName = reader.LocalName) == null || !(localName == "Id"))
					{
						baseParser.Read(reader, target);
					}
					else
					{
						target.Id = reader.ReadContentAsString();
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
	internal class AttachmentIdReader : XmlObjectReader<AttachmentId>
	{
		private RequestAttachmentIdReader baseParser;
		public AttachmentIdReader(string name) : base(name)
		{
			// The base here is RequestAttachmentIdReader rather than BaseItemIdReader, so the
			// chain is three deep. For an Id node this reader falls through and
			// RequestAttachmentIdReader sets target.Id. Any other unknown name falls one step
			// further, to BaseItemIdReader.
			baseParser = RequestAttachmentIdReader.GetReader(null);
		}
		public static AttachmentIdReader GetReader(string name)
		{
			AttachmentIdReader parser = XmlReaderCache.Find<AttachmentIdReader>(name);
			if (parser == null)
			{
				parser = new AttachmentIdReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, AttachmentId target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "RootItemId")
					{
						target.RootItemId = reader.ReadContentAsString();
					}
					else if (localName == "RootItemChangeKey")
					{
						target.RootItemChangeKey = reader.ReadContentAsString();
					}
					else
					{
						// Names other than the root item fields fall through to RequestAttachmentIdReader. RequestAttachmentIdReader still reads
						// Id, so a single element supplies both the item id and its root id.
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Reads a recurring master id together with a list of occurrence ranges. Ranges is parsed
	/// here, and everything else goes through ItemIdReader.
	/// </summary>
	internal class RecurringMasterItemIdRangesReader : XmlObjectReader<RecurringMasterItemIdRanges>
	{
		private ItemIdReader baseParser;
		private OccurrencesRangeReader rangeParser;
		public RecurringMasterItemIdRangesReader(string name) : base(name)
		{
			// Because the base is ItemIdReader, names that ItemIdReader does not know continue one
			// more step to BaseItemIdReader.
			baseParser = ItemIdReader.GetReader(null);
		}
		public static RecurringMasterItemIdRangesReader GetReader(string name)
		{
			RecurringMasterItemIdRangesReader parser = XmlReaderCache.Find<RecurringMasterItemIdRangesReader>(name);
			if (parser == null)
			{
				parser = new RecurringMasterItemIdRangesReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, RecurringMasterItemIdRanges target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "Ranges")
					{
						// The subtree reader reaches its end at the Ranges end tag, which bounds
						// the inner loop. The outer loop then continues with the nodes after
						// Ranges.
						XmlReader xmlReader = reader.ReadSubtree();
						// A Ranges element with no Range children still produces an empty array,
						// not null. If Ranges is absent, target.Ranges is never assigned.
						System.Collections.Generic.List<OccurrencesRange> list = new System.Collections.Generic.List<OccurrencesRange>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2 = xmlReader.LocalName;
								if (localName2 != null && localName2 == "Range")
								{
									rangeParser = OccurrencesRangeReader.GetReader("Range");
									list.Add(rangeParser.Read(xmlReader.ReadSubtree()));
									// SkipToEndElement receives the outer reader even though the Range element
									// was read through the subtree reader. Both readers sit on the
									// same underlying stream position.
									SkipToEndElement(reader, "Range");
								}
							}
							// Advance on the subtree reader runs on every pass, matched or not, so
							// non-Range children and whitespace are stepped over as well.
							Advance(xmlReader);
						}
						// ToArray copies the ranges in document order, so three Range children
						// give a three-element array.
						target.Ranges = list.ToArray();
					}
					else
					{
						// Everything except Ranges is handed to ItemIdReader, so Id and ChangeKey are read
						// into the same target.
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Fills one OccurrencesRange. Each value is paired with a Specified flag set right after it,
	/// so a field whose element is absent keeps its flag false. There is no base reader, so other
	/// names are ignored.
	/// </summary>
	internal class OccurrencesRangeReader : XmlObjectReader<OccurrencesRange>
	{
		public OccurrencesRangeReader(string name) : base(name)
		{
		}
		public static OccurrencesRangeReader GetReader(string name)
		{
			OccurrencesRangeReader parser = XmlReaderCache.Find<OccurrencesRangeReader>(name);
			if (parser == null)
			{
				parser = new OccurrencesRangeReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, OccurrencesRange target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "Start")
					{
						// ReadContentAsDateTime expects the XML Schema dateTime format. Text it
						// cannot parse throws before StartSpecified is set, so a flag is never
						// true for a value that failed.
						target.Start = reader.ReadContentAsDateTime();
						target.StartSpecified = true;
					}
					else if (localName == "End")
					{
						target.End = reader.ReadContentAsDateTime();
						target.EndSpecified = true;
					}
					else if (localName == "Count")
					{
						// Count uses XML Schema integer rules, like InstanceIndex, and
						// CountSpecified is set only after the parse succeeds.
						target.Count = reader.ReadContentAsInt();
						target.CountSpecified = true;
					}
					else if (localName == "CompareOriginalStartTime")
					{
						// ReadContentAsBoolean follows XML Schema rules, so "1" and "0" are
						// accepted as true and false here. The Convert.ToBoolean calls in the
						// text-based readers would reject those values.
						target.CompareOriginalStartTime = reader.ReadContentAsBoolean();
						target.CompareOriginalStartTimeSpecified = true;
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
	/// <summary>
	/// Reads a JMW target. A PinInfo child is parsed by PinInfoReader, and every other element is
	/// parsed by ResponseMessageReader.
	/// </summary>
	internal class ES : XmlObjectReader<JMW>
	{
		private ResponseMessageReader baseParser;
		private PinInfoReader pinInfoParser;
		public ES(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static ES GetReader(string name)
		{
			ES parser = XmlReaderCache.Find<ES>(name);
			if (parser == null)
			{
				parser = new ES(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, JMW target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "PinInfo")
					{
						pinInfoParser = PinInfoReader.GetReader("PinInfo");
						// The PIN details are parsed into a separate object and stored on PinInfo. SkipToEndElement
						// then positions the outer reader past the PinInfo element.
						target.PinInfo = pinInfoParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PinInfo");
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Reads the PIN text and four boolean flags from element text. Empty elements leave their
	/// field unchanged, and unlisted names are ignored because there is no base reader.
	/// </summary>
	internal class PinInfoReader : XmlObjectReader<PinInfo>
	{
		public PinInfoReader(string name) : base(name)
		{
		}
		public static PinInfoReader GetReader(string name)
		{
			PinInfoReader parser = XmlReaderCache.Find<PinInfoReader>(name);
			if (parser == null)
			{
				parser = new PinInfoReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, PinInfo target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "PIN")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// PIN is stored as the raw text node value with no conversion, so
							// leading zeros in a value such as "0042" are kept.
							target.PIN = value;
						}
					}
					else if (localName == "IsValid")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Same Convert.ToBoolean rule as WouldRepair. Text other than true or
							// false, in any case, throws FormatException.
							target.IsValid = Convert.ToBoolean(value);
						}
					}
					else if (localName == "PinExpired")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.PinExpired = Convert.ToBoolean(value);
						}
					}
					else if (localName == "LockedOut")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.LockedOut = Convert.ToBoolean(value);
						}
					}
					else if (localName == "FirstTimeUser")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.FirstTimeUser = Convert.ToBoolean(value);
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
	/// <summary>
	/// Holds only the cached ResponseMessageReader, so this Read is a pass-through loop for a QMW
	/// target.
	/// </summary>
	internal class VS : XmlObjectReader<QMW>
	{
		private ResponseMessageReader baseParser;
		public VS(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static VS GetReader(string name)
		{
			VS parser = XmlReaderCache.Find<VS>(name);
			if (parser == null)
			{
				parser = new VS(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, QMW target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Every element goes to the shared ResponseMessageReader. This type adds no fields of its
					// own.
					baseParser.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Same structure as ES, applied to a KMW target. PinInfo is parsed by PinInfoReader and stored
	/// on target.PinInfo, and the rest goes to ResponseMessageReader.
	/// </summary>
	internal class ZS : XmlObjectReader<KMW>
	{
		private ResponseMessageReader baseParser;
		private PinInfoReader pinInfoParser;
		public ZS(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static ZS GetReader(string name)
		{
			ZS parser = XmlReaderCache.Find<ZS>(name);
			if (parser == null)
			{
				parser = new ZS(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, KMW target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "PinInfo")
					{
						pinInfoParser = PinInfoReader.GetReader("PinInfo");
						target.PinInfo = pinInfoParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PinInfo");
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Pass-through reader: every element and attribute of a UMW target is read by
	/// ResponseMessageReader, and nothing is matched here.
	/// </summary>
	internal class HS : XmlObjectReader<UMW>
	{
		private ResponseMessageReader baseParser;
		public HS(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static HS GetReader(string name)
		{
			HS parser = XmlReaderCache.Find<HS>(name);
			if (parser == null)
			{
				parser = new HS(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, UMW target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseParser.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Pass-through reader for a GMW target, with the same shape as HS and VS.
	/// </summary>
	internal class PS : XmlObjectReader<GMW>
	{
		private ResponseMessageReader baseParser;
		public PS(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static PS GetReader(string name)
		{
			PS parser = XmlReaderCache.Find<PS>(name);
			if (parser == null)
			{
				parser = new PS(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, GMW target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseParser.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Reads a call summary response. UMReportRawCountersCollection becomes an array of
	/// UMReportRawCounters, each parsed by UMReportRawCountersReader, and other names go to
	/// ResponseMessageReader.
	/// </summary>
	internal class GetUMCallSummaryResponseReader : XmlObjectReader<GetUMCallSummaryResponse>
	{
		private ResponseMessageReader baseParser;
		private UMReportRawCountersReader countersParser;
		public GetUMCallSummaryResponseReader(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static GetUMCallSummaryResponseReader GetReader(string name)
		{
			GetUMCallSummaryResponseReader parser = XmlReaderCache.Find<GetUMCallSummaryResponseReader>(name);
			if (parser == null)
			{
				parser = new GetUMCallSummaryResponseReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, GetUMCallSummaryResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "UMReportRawCountersCollection")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						System.Collections.Generic.List<UMReportRawCounters> list = new System.Collections.Generic.List<UMReportRawCounters>();
						// Same collection loop as Ranges. Every pass ends with Advance on the
						// subtree reader, and a collection element with no UMReportRawCounters
						// children still yields an empty array.
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2;
								if ((localName2 = xmlReader.LocalName) != null && localName2 == "UMReportRawCounters")
								{
									countersParser = UMReportRawCountersReader.GetReader("UMReportRawCounters");
									list.Add(countersParser.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "UMReportRawCounters");
								}
							}
							Advance(xmlReader);
						}
						target.UMReportRawCountersCollection = list.ToArray();
					}
					else
					{
						baseParser.Read(reader, target);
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
	/// <summary>
	/// Reads nine Int64 call counters, a Date and a nested AudioMetricsAverages. The switch has no
	/// default and there is no base reader, so unknown names are skipped.
	/// </summary>
	internal class UMReportRawCountersReader : XmlObjectReader<UMReportRawCounters>
	{
		private AudioMetricsAveragesReader audioMetricsParser;
		public UMReportRawCountersReader(string name) : base(name)
		{
		}
		public static UMReportRawCountersReader GetReader(string name)
		{
			UMReportRawCountersReader parser = XmlReaderCache.Find<UMReportRawCountersReader>(name);
			if (parser == null)
			{
				parser = new UMReportRawCountersReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, UMReportRawCounters target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// A string switch compares ordinally, like the if/else chains elsewhere, and a
					// null LocalName matches no case.
					switch (reader.LocalName)
					{
					case "AutoAttendantCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.AutoAttendantCalls = Convert.ToInt64(value);
						}
						break;
					case "FailedCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.FailedCalls = Convert.ToInt64(value);
						}
						break;
					case "FaxCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// For <FaxCalls>12</FaxCalls>, reader.Read() lands on the text "12"
							// and FaxCalls becomes 12. Int64 lets counts above 2147483647 parse
							// without overflow.
							target.FaxCalls = Convert.ToInt64(value);
						}
						break;
					case "MissedCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.MissedCalls = Convert.ToInt64(value);
						}
						break;
					case "OtherCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.OtherCalls = Convert.ToInt64(value);
						}
						break;
					case "OutboundCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.OutboundCalls = Convert.ToInt64(value);
						}
						break;
					case "SubscriberAccessCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.SubscriberAccessCalls = Convert.ToInt64(value);
						}
						break;
					case "VoiceMailCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.VoiceMailCalls = Convert.ToInt64(value);
						}
						break;
					case "TotalCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// TotalCalls is stored as sent; nothing here checks it against the sum
							// of the other counters.
							target.TotalCalls = Convert.ToInt64(value);
						}
						break;
					case "Date":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToDateTime parses with the current thread culture, unlike
							// the explicit InvariantCulture in AudioMetricsAverageReader. Text it
							// cannot parse throws FormatException.
							target.Date = Convert.ToDateTime(value);
						}
						break;
					case "AudioMetricsAverages":
						// AudioMetricsAverages is a nested object, so it goes through a child
						// reader over a subtree instead of the text read used for the counters.
						audioMetricsParser = AudioMetricsAveragesReader.GetReader("AudioMetricsAverages");
						target.AudioMetricsAverages = audioMetricsParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "AudioMetricsAverages");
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
	/// <summary>
	/// Reads six metric sub-elements, each an AudioMetricsAverage, plus the Int64
	/// TotalAudioQualityCallsSampled.
	/// </summary>
	internal class AudioMetricsAveragesReader : XmlObjectReader<AudioMetricsAverages>
	{
		private AudioMetricsAverageReader metricParser;
		public AudioMetricsAveragesReader(string name) : base(name)
		{
		}
		public static AudioMetricsAveragesReader GetReader(string name)
		{
			AudioMetricsAveragesReader parser = XmlReaderCache.Find<AudioMetricsAveragesReader>(name);
			if (parser == null)
			{
				parser = new AudioMetricsAveragesReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, AudioMetricsAverages target)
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
					case "NMOS":
						// AudioMetricsAverageReader is requested under each metric's own element
						// name, and the single metricParser field is overwritten for each of the
						// six cases.
						metricParser = AudioMetricsAverageReader.GetReader("NMOS");
						target.NMOS = metricParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "NMOS");
						break;
					case "NMOSDegradation":
						metricParser = AudioMetricsAverageReader.GetReader("NMOSDegradation");
						target.NMOSDegradation = metricParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "NMOSDegradation");
						break;
					case "Jitter":
						metricParser = AudioMetricsAverageReader.GetReader("Jitter");
						target.Jitter = metricParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Jitter");
						break;
					case "PercentPacketLoss":
						metricParser = AudioMetricsAverageReader.GetReader("PercentPacketLoss");
						target.PercentPacketLoss = metricParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PercentPacketLoss");
						break;
					case "RoundTrip":
						metricParser = AudioMetricsAverageReader.GetReader("RoundTrip");
						target.RoundTrip = metricParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "RoundTrip");
						break;
					case "BurstLossDuration":
						metricParser = AudioMetricsAverageReader.GetReader("BurstLossDuration");
						target.BurstLossDuration = metricParser.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "BurstLossDuration");
						break;
					case "TotalAudioQualityCallsSampled":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Plain text counter, read with the same empty-element guard and Int64
							// conversion as the call counters.
							target.TotalAudioQualityCallsSampled = Convert.ToInt64(value);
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
	/// <summary>
	/// Reads TotalValue and TotalCount as doubles. It stores both totals and computes no average
	/// itself.
	/// </summary>
	internal class AudioMetricsAverageReader : XmlObjectReader<AudioMetricsAverage>
	{
		public AudioMetricsAverageReader(string name) : base(name)
		{
		}
		public static AudioMetricsAverageReader GetReader(string name)
		{
			AudioMetricsAverageReader parser = XmlReaderCache.Find<AudioMetricsAverageReader>(name);
			if (parser == null)
			{
				parser = new AudioMetricsAverageReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, AudioMetricsAverage target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "TotalValue")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// InvariantCulture fixes '.' as the decimal separator, so "2.5"
							// becomes 2.5 on any machine. A current-culture parse under a culture
							// that uses ',' for decimals would treat '.' as a group separator and
							// give 25.
							target.TotalValue = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
						}
					}
					else if (localName == "TotalCount")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// TotalCount is parsed as a double with the same invariant rule, so
							// "40" gives 40.0.
							target.TotalCount = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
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
	/// <summary>
	/// Reads call data records. CallDataRecords becomes an array of CDRData parsed by
	/// CDRDataReader, and every other name goes to ResponseMessageReader.
	/// </summary>
	internal class GetUMCallDataRecordsResponseReader : XmlObjectReader<GetUMCallDataRecordsResponse>
	{
		private ResponseMessageReader baseParser;
		private CDRDataReader callRecordParser;
		public GetUMCallDataRecordsResponseReader(string name) : base(name)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
		public static GetUMCallDataRecordsResponseReader GetReader(string name)
		{
			GetUMCallDataRecordsResponseReader parser = XmlReaderCache.Find<GetUMCallDataRecordsResponseReader>(name);
			if (parser == null)
			{
				parser = new GetUMCallDataRecordsResponseReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
		public override void Read(XmlReader reader, GetUMCallDataRecordsResponse target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "CallDataRecords")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						System.Collections.Generic.List<CDRData> list = new System.Collections.Generic.List<CDRData>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2;
								if ((localName2 = xmlReader.LocalName) != null && localName2 == "CDRData")
								{
									// Each CDRData child is parsed by the CDRDataReader parser into a new
									// record and appended in document order.
									callRecordParser = CDRDataReader.GetReader("CDRData");
									list.Add(callRecordParser.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "CDRData");
								}
							}
							// As in the other collection loops, Advance on the subtree reader runs
							// after every child, so non-CDRData nodes are stepped over.
							Advance(xmlReader);
						}
						// Records keep document order. A CallDataRecords element without CDRData
						// children yields an empty array, and a response without the element
						// leaves CallDataRecords unassigned.
						target.CallDataRecords = list.ToArray();
					}
					else
					{
						baseParser.Read(reader, target);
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
