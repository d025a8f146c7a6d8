using System;
using System.Xml;
namespace Rebex.Exchange
{
	internal class OS : BE<BXW>
	{
		private CS baseParser;
		private AS intentParser;
		public OS(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		/// <summary>
		/// This returns the registered parser for the given name, creating and registering it on
		/// first request. Every parser class in this file uses the same pattern.
		/// </summary>
		public static OS UE(string name)
		{
			OS parser = ZE.R<OS>(name);
			if (parser == null)
			{
				parser = new OS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, BXW target)
		{
			// When OE reports true, the reader is advanced once before the loop. The first pass
			// then starts past the node OE examined.
			if (OE(reader))
			{
				AE(reader);
			}
			// All parsers share this loop shape. The node is handled, then AE advances if YE is
			// set, then RE decides whether to continue.
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "ClientIntent")
					{
						// The parser instance is fetched from the ZE registry by element name. It
						// is created and registered on first use, so repeated calls reuse one
						// instance.
						intentParser = AS.UE("ClientIntent");
						// The ClientIntent element is parsed through its own subtree reader. TE
						// then realigns the outer reader at the element's end, so the outer loop
						// does not re-enter its children.
						target.I = intentParser.WE(reader.ReadSubtree());
						TE(reader, "ClientIntent");
					}
					else
					{
						// Names not matched here go to the shared CS parser, which fills the
						// common part of the target.
						baseParser.WE(reader, target);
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
	internal class AS : BE<FXW>
	{
		private JS itemIdParser;
		public AS(string name) : base(name)
		{
		}
		public static AS UE(string name)
		{
			AS parser = ZE.R<AS>(name);
			if (parser == null)
			{
				parser = new AS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, FXW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "ItemId")
					{
						itemIdParser = JS.UE("ItemId");
						target.D = itemIdParser.WE(reader.ReadSubtree());
						TE(reader, "ItemId");
					}
					else if (localName == "Intent")
					{
						if (!reader.IsEmptyElement)
						{
							// Read moves onto the text child, so Value is the element's text.
							// Convert.ToInt32 throws on non-numeric text. An empty element is
							// skipped, and the field keeps its prior value.
							reader.Read();
							string value = reader.Value;
							target.C = Convert.ToInt32(value);
						}
					}
					else if (localName == "ItemVersion")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.O = Convert.ToInt32(value);
						}
					}
					else if (localName == "WouldRepair")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False", case-insensitive,
							// with surrounding whitespace allowed. XML's "1" and "0" would throw
							// here.
							target.A = Convert.ToBoolean(value);
						}
					}
					else if (localName == "PredictedAction")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The flag J is set only once a PredictedAction value has been parsed.
							// This lets callers tell an absent action from a default enum value.
							target.T = QEC.D(value);
							target.J = true;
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
	internal class TS : HE
	{
		public TS(string name) : base(name)
		{
		}
		public static TS UE(string name)
		{
			TS parser = ZE.R<TS>(name);
			if (parser == null)
			{
				parser = new TS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		/// <summary>
		/// This only walks the reader to the end of the current scope without reading anything into
		/// the target. Fields the derived parsers do not match are consumed here.
		/// </summary>
		public void WE(XmlReader reader, XXW target)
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
	internal class JS : BE<MXW>
	{
		private TS baseParser;
		public JS(string name) : base(name)
		{
			baseParser = TS.UE(null);
		}
		public static JS UE(string name)
		{
			JS parser = ZE.R<JS>(name);
			if (parser == null)
			{
				parser = new JS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, MXW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "Id")
					{
						// ReadContentAsString on an attribute node returns the attribute value.
						// This covers Id arriving as an attribute of ItemId.
						target.D = reader.ReadContentAsString();
					}
					else if (localName == "ChangeKey")
					{
						target.C = reader.ReadContentAsString();
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class RS : BE<DMW>
	{
		private TS baseParser;
		public RS(string name) : base(name)
		{
			baseParser = TS.UE(null);
		}
		public static RS UE(string name)
		{
			RS parser = ZE.R<RS>(name);
			if (parser == null)
			{
				parser = new RS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, DMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "OccurrenceId")
					{
						target.O = reader.ReadContentAsString();
					}
					else if (localName == "ChangeKey")
					{
						target.C = reader.ReadContentAsString();
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class QS : BE<CMW>
	{
		private TS baseParser;
		public QS(string name) : base(name)
		{
			baseParser = TS.UE(null);
		}
		public static QS UE(string name)
		{
			QS parser = ZE.R<QS>(name);
			if (parser == null)
			{
				parser = new QS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, CMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "RecurringMasterId")
					{
						target.A = reader.ReadContentAsString();
					}
					else if (localName == "ChangeKey")
					{
						target.C = reader.ReadContentAsString();
					}
					else if (localName == "InstanceIndex")
					{
						// ReadContentAsInt throws XmlException or FormatException when the text is
						// not a valid xs:int.
						target.T = reader.ReadContentAsInt();
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class KS : BE<WMW>
	{
		private TS baseParser;
		public KS(string name) : base(name)
		{
			baseParser = TS.UE(null);
		}
		public static KS UE(string name)
		{
			KS parser = ZE.R<KS>(name);
			if (parser == null)
			{
				parser = new KS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, WMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "RootItemId")
					{
						target.J = reader.ReadContentAsString();
					}
					else if (localName == "RootItemChangeKey")
					{
						target.R = reader.ReadContentAsString();
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class US : BE<YMW>
	{
		private TS baseParser;
		public US(string name) : base(name)
		{
			baseParser = TS.UE(null);
		}
		public static US UE(string name)
		{
			US parser = ZE.R<US>(name);
			if (parser == null)
			{
				parser = new US(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, YMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					// Any name other than Id, including a null name, is passed to the TS parser to
					// be skipped.
					if ((localName = reader.LocalName) == null || !(localName == "Id"))
					{
						baseParser.WE(reader, target);
					}
					else
					{
						target.D = reader.ReadContentAsString();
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
	internal class GS : BE<OMW>
	{
		private US baseParser;
		public GS(string name) : base(name)
		{
			baseParser = US.UE(null);
		}
		public static GS UE(string name)
		{
			GS parser = ZE.R<GS>(name);
			if (parser == null)
			{
				parser = new GS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, OMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "RootItemId")
					{
						target.J = reader.ReadContentAsString();
					}
					else if (localName == "RootItemChangeKey")
					{
						target.R = reader.ReadContentAsString();
					}
					else
					{
						// Names other than the root item fields fall through to US. US still reads
						// Id, so a single element supplies both the item id and its root id.
						baseParser.WE(reader, target);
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
	internal class LS : BE<AMW>
	{
		private JS baseParser;
		private NS rangeParser;
		public LS(string name) : base(name)
		{
			baseParser = JS.UE(null);
		}
		public static LS UE(string name)
		{
			LS parser = ZE.R<LS>(name);
			if (parser == null)
			{
				parser = new LS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, AMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "Ranges")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						System.Collections.Generic.List<TMW> list = new System.Collections.Generic.List<TMW>();
						while (JE(xmlReader))
						{
							// This tests the outer reader's node type while the name and the
							// advance use the subtree reader. The outer reader is positioned on
							// the same node as its subtree reader, so both report the same
							// NodeType.
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2 = xmlReader.LocalName;
								if (localName2 != null && localName2 == "Range")
								{
									rangeParser = NS.UE("Range");
									list.Add(rangeParser.WE(xmlReader.ReadSubtree()));
									// TE receives the outer reader even though the Range element
									// was read through the subtree reader. Both readers sit on the
									// same underlying stream position.
									TE(reader, "Range");
								}
							}
							// The subtree reader is advanced once per loop pass whether or not a
							// Range was matched. Non-Range children are passed over and not
							// collected.
							AE(xmlReader);
						}
						// The array is always assigned, even when it is empty. A Ranges element
						// with no Range children yields a zero-length array, not null.
						target.Q = list.ToArray();
					}
					else
					{
						// Everything except Ranges is handed to JS, so Id and ChangeKey are read
						// into the same target.
						baseParser.WE(reader, target);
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
	internal class NS : BE<TMW>
	{
		public NS(string name) : base(name)
		{
		}
		public static NS UE(string name)
		{
			NS parser = ZE.R<NS>(name);
			if (parser == null)
			{
				parser = new NS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, TMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "Start")
					{
						// Each value is paired with a presence flag, so a zero or default value
						// can be told apart from a missing element.
						target.D = reader.ReadContentAsDateTime();
						target.C = true;
					}
					else if (localName == "End")
					{
						target.O = reader.ReadContentAsDateTime();
						target.A = true;
					}
					else if (localName == "Count")
					{
						target.T = reader.ReadContentAsInt();
						target.J = true;
					}
					else if (localName == "CompareOriginalStartTime")
					{
						target.R = reader.ReadContentAsBoolean();
						target.Q = true;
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
	internal class ES : BE<JMW>
	{
		private CS baseParser;
		private SS pinInfoParser;
		public ES(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static ES UE(string name)
		{
			ES parser = ZE.R<ES>(name);
			if (parser == null)
			{
				parser = new ES(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, JMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "PinInfo")
					{
						pinInfoParser = SS.UE("PinInfo");
						// The PIN details are parsed into a separate object and stored on B. TE
						// then positions the outer reader past the PinInfo element.
						target.B = pinInfoParser.WE(reader.ReadSubtree());
						TE(reader, "PinInfo");
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class SS : BE<RMW>
	{
		public SS(string name) : base(name)
		{
		}
		public static SS UE(string name)
		{
			SS parser = ZE.R<SS>(name);
			if (parser == null)
			{
				parser = new SS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, RMW target)
		{
			if (OE(reader))
			{
				AE(reader);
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
							target.D = value;
						}
					}
					else if (localName == "IsValid")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// As with all flags in this class, only "true" or "false" text
							// converts. A schema-valid "1" or "0" throws FormatException.
							target.C = Convert.ToBoolean(value);
						}
					}
					else if (localName == "PinExpired")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.O = Convert.ToBoolean(value);
						}
					}
					else if (localName == "LockedOut")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.A = Convert.ToBoolean(value);
						}
					}
					else if (localName == "FirstTimeUser")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.T = Convert.ToBoolean(value);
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
	internal class VS : BE<QMW>
	{
		private CS baseParser;
		public VS(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static VS UE(string name)
		{
			VS parser = ZE.R<VS>(name);
			if (parser == null)
			{
				parser = new VS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, QMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Every element goes to the shared CS parser. This type adds no fields of its
					// own.
					baseParser.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
	internal class ZS : BE<KMW>
	{
		private CS baseParser;
		private SS pinInfoParser;
		public ZS(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static ZS UE(string name)
		{
			ZS parser = ZE.R<ZS>(name);
			if (parser == null)
			{
				parser = new ZS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, KMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "PinInfo")
					{
						pinInfoParser = SS.UE("PinInfo");
						target.B = pinInfoParser.WE(reader.ReadSubtree());
						TE(reader, "PinInfo");
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class HS : BE<UMW>
	{
		private CS baseParser;
		public HS(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static HS UE(string name)
		{
			HS parser = ZE.R<HS>(name);
			if (parser == null)
			{
				parser = new HS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, UMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseParser.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
	internal class PS : BE<GMW>
	{
		private CS baseParser;
		public PS(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static PS UE(string name)
		{
			PS parser = ZE.R<PS>(name);
			if (parser == null)
			{
				parser = new PS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, GMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseParser.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
	internal class IS : BE<LMW>
	{
		private CS baseParser;
		private FS countersParser;
		public IS(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static IS UE(string name)
		{
			IS parser = ZE.R<IS>(name);
			if (parser == null)
			{
				parser = new IS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, LMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "UMReportRawCountersCollection")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						System.Collections.Generic.List<NMW> list = new System.Collections.Generic.List<NMW>();
						while (JE(xmlReader))
						{
							// This has the same split as the Ranges loop. The node type comes from
							// the outer reader, which shares its position with the subtree reader.
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2;
								if ((localName2 = xmlReader.LocalName) != null && localName2 == "UMReportRawCounters")
								{
									countersParser = FS.UE("UMReportRawCounters");
									list.Add(countersParser.WE(xmlReader.ReadSubtree()));
									TE(reader, "UMReportRawCounters");
								}
							}
							AE(xmlReader);
						}
						// The array is always assigned. An empty collection yields a zero-length
						// array.
						target.M = list.ToArray();
					}
					else
					{
						baseParser.WE(reader, target);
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
	internal class FS : BE<NMW>
	{
		private MS audioMetricsParser;
		public FS(string name) : base(name)
		{
		}
		public static FS UE(string name)
		{
			FS parser = ZE.R<FS>(name);
			if (parser == null)
			{
				parser = new FS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, NMW target)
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
					case "AutoAttendantCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Counts are parsed as 64-bit values, so totals beyond Int32 range
							// such as 3000000000 still fit.
							target.D = Convert.ToInt64(value);
						}
						break;
					case "FailedCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.C = Convert.ToInt64(value);
						}
						break;
					case "FaxCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.O = Convert.ToInt64(value);
						}
						break;
					case "MissedCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.A = Convert.ToInt64(value);
						}
						break;
					case "OtherCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.T = Convert.ToInt64(value);
						}
						break;
					case "OutboundCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.J = Convert.ToInt64(value);
						}
						break;
					case "SubscriberAccessCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.R = Convert.ToInt64(value);
						}
						break;
					case "VoiceMailCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.Q = Convert.ToInt64(value);
						}
						break;
					case "TotalCalls":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.U = Convert.ToInt64(value);
						}
						break;
					case "Date":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToDateTime parses with the current culture. The same text
							// may therefore convert differently on machines with different
							// regional settings.
							target.L = Convert.ToDateTime(value);
						}
						break;
					case "AudioMetricsAverages":
						// The averages element is read through a subtree, and the outer reader is
						// then moved past its end tag.
						audioMetricsParser = MS.UE("AudioMetricsAverages");
						target.N = audioMetricsParser.WE(reader.ReadSubtree());
						TE(reader, "AudioMetricsAverages");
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
	internal class MS : BE<EMW>
	{
		private DV metricParser;
		public MS(string name) : base(name)
		{
		}
		public static MS UE(string name)
		{
			MS parser = ZE.R<MS>(name);
			if (parser == null)
			{
				parser = new MS(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, EMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Each averaged metric is read into its own total and count pair. An average
					// is derived as TotalValue divided by TotalCount, for example 42.0 / 10 = 4.2.
					switch (reader.LocalName)
					{
					case "NMOS":
						metricParser = DV.UE("NMOS");
						target.D = metricParser.WE(reader.ReadSubtree());
						TE(reader, "NMOS");
						break;
					case "NMOSDegradation":
						metricParser = DV.UE("NMOSDegradation");
						target.C = metricParser.WE(reader.ReadSubtree());
						TE(reader, "NMOSDegradation");
						break;
					case "Jitter":
						metricParser = DV.UE("Jitter");
						target.O = metricParser.WE(reader.ReadSubtree());
						TE(reader, "Jitter");
						break;
					case "PercentPacketLoss":
						metricParser = DV.UE("PercentPacketLoss");
						target.A = metricParser.WE(reader.ReadSubtree());
						TE(reader, "PercentPacketLoss");
						break;
					case "RoundTrip":
						metricParser = DV.UE("RoundTrip");
						target.T = metricParser.WE(reader.ReadSubtree());
						TE(reader, "RoundTrip");
						break;
					case "BurstLossDuration":
						metricParser = DV.UE("BurstLossDuration");
						target.J = metricParser.WE(reader.ReadSubtree());
						TE(reader, "BurstLossDuration");
						break;
					// This is the number of calls whose audio quality was sampled. It is parsed as
					// 64-bit, like the call counts.
					case "TotalAudioQualityCallsSampled":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.R = Convert.ToInt64(value);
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
	internal class DV : BE<SMW>
	{
		public DV(string name) : base(name)
		{
		}
		public static DV UE(string name)
		{
			DV parser = ZE.R<DV>(name);
			if (parser == null)
			{
				parser = new DV(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, SMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					// The total and the count are both stored as doubles. The caller can divide
					// them without an integer cast, and a zero count divides to NaN or infinity
					// rather than throwing.
					if (localName == "TotalValue")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.D = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
						}
					}
					else if (localName == "TotalCount")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.C = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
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
	internal class CV : BE<VMW>
	{
		private CS baseParser;
		private WV callRecordParser;
		public CV(string name) : base(name)
		{
			baseParser = CS.UE(null);
		}
		public static CV UE(string name)
		{
			CV parser = ZE.R<CV>(name);
			if (parser == null)
			{
				parser = new CV(name);
				ZE.Q(parser);
			}
			return parser;
		}
		public override void WE(XmlReader reader, VMW target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "CallDataRecords")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						System.Collections.Generic.List<ZMW> list = new System.Collections.Generic.List<ZMW>();
						while (JE(xmlReader))
						{
							// This has the same split as the Ranges loop. The node type is read
							// from the outer reader, and the name is read from the subtree reader.
							if (reader.NodeType == XmlNodeType.Element)
							{
								string localName2;
								if ((localName2 = xmlReader.LocalName) != null && localName2 == "CDRData")
								{
									// Each CDRData child is parsed by the WV parser into a new
									// record and appended in document order.
									callRecordParser = WV.UE("CDRData");
									list.Add(callRecordParser.WE(xmlReader.ReadSubtree()));
									TE(reader, "CDRData");
								}
							}
							AE(xmlReader);
						}
						// The array is always assigned. A CallDataRecords element with no CDRData
						// children yields a zero-length array.
						target.DC = list.ToArray();
					}
					else
					{
						baseParser.WE(reader, target);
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
