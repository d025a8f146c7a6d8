using Rebex;
using System;
using System.Collections.Generic;
using System.Xml;
namespace Rebex.Exchange
{
	internal class WUC : BE<VHY>
	{
		private FQC baseReader;

		private LS rangesReader;

		private RS masterItemReader;

		private JS itemIdReader;

		private QS occurrenceReader;

		public WUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		/// <summary>
		/// Returns the reader registered under this name, creating and registering one on first
		/// use, so repeated lookups by the same name share one instance.
		/// </summary>
		public static WUC UE(string name)
		{
			WUC wUC = ZE.R<WUC>(name);
			if (wUC == null)
			{
				wUC = new WUC(name);
				ZE.Q(wUC);
			}
			return wUC;
		}

		/// <summary>
		/// Fills a move or junk-marking request from the current element and its siblings. Elements
		/// without a branch here go to the shared fallback reader with the same target.
		/// </summary>
		public override void WE(XmlReader reader, VHY target)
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
					if (localName == "ItemIds")
					{
						// The item id list is read from its own subtree, so unknown child elements
						// are skipped without disturbing the outer reader's loop.
						XmlReader xmlReader = reader.ReadSubtree();
						// Entries keep the order they have in the document. A present but empty
						// ItemIds element gives an empty array, while an absent one leaves the
						// target's array unchanged.
						List<XXW> list = new List<XXW>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "RecurringMasterItemIdRanges")
								{
									// The reader is fetched by element name each time. The factory
									// returns the registered instance, so the field only holds the
									// most recent lookup.
									this.rangesReader = LS.UE("RecurringMasterItemIdRanges");
									// The cast to the shared id base type lets all four id kinds
									// sit in one array.
									list.Add((XXW)this.rangesReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "RecurringMasterItemIdRanges");
								}
								else if (text == "RecurringMasterItemId")
								{
									this.masterItemReader = RS.UE("RecurringMasterItemId");
									list.Add((XXW)this.masterItemReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "RecurringMasterItemId");
								}
								else if (text == "ItemId")
								{
									this.itemIdReader = JS.UE("ItemId");
									list.Add((XXW)this.itemIdReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "ItemId");
								}
								else if (text == "OccurrenceItemId")
								{
									this.occurrenceReader = QS.UE("OccurrenceItemId");
									list.Add((XXW)this.occurrenceReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "OccurrenceItemId");
								}
							}
							AE(xmlReader);
						}
						target.YW = list.ToArray();
					}
					else if (localName == "IsJunk")
					{
						// ReadContentAsBoolean follows XML Schema rules, so "1" and "0" are
						// accepted as well as "true" and "false". Any other text throws.
						target.OW = reader.ReadContentAsBoolean();
					}
					else if (localName == "MoveItem")
					{
						target.AW = reader.ReadContentAsBoolean();
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	/// <summary>
	/// Adds no fields of its own, so every element is handed to the shared fallback reader.
	/// </summary>
	internal class YUC : BE<ZHY>
	{
		private FQC baseReader;

		public YUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static YUC UE(string name)
		{
			YUC yUC = ZE.R<YUC>(name);
			if (yUC == null)
			{
				yUC = new YUC(name);
				ZE.Q(yUC);
			}
			return yUC;
		}

		public override void WE(XmlReader reader, ZHY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					this.baseReader.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Adds no fields of its own, so every element is handed to the shared fallback reader.
	/// </summary>
	internal class OUC : BE<HHY>
	{
		private FQC baseReader;

		public OUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static OUC UE(string name)
		{
			OUC oUC = ZE.R<OUC>(name);
			if (oUC == null)
			{
				oUC = new OUC(name);
				ZE.Q(oUC);
			}
			return oUC;
		}

		public override void WE(XmlReader reader, HHY target)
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
					this.baseReader.WE(reader, target);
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

	internal class AUC : BE<PHY>
	{
		private FQC baseReader;

		public AUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static AUC UE(string name)
		{
			AUC aUC = ZE.R<AUC>(name);
			if (aUC == null)
			{
				aUC = new AUC(name);
				ZE.Q(aUC);
			}
			return aUC;
		}

		/// <summary>
		/// Reads add-in settings text. Each field is set only when its element has content, so an
		/// empty element leaves the previous value, which may be null.
		/// </summary>
		public override void WE(XmlReader reader, PHY target)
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
					if (localName == "ImageBase64")
					{
						if (!reader.IsEmptyElement)
						{
							// Moves onto the text node. The value assigned is that node's text as
							// it stands, with no trimming.
							reader.Read();
							string value = reader.Value;
							target.TW = value;
						}
					}
					else if (localName == "EmailText")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.JW = value2;
						}
					}
					else if (localName == "PortalText")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.RW = value3;
						}
					}
					else if (localName == "DisclaimerText")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value4 = reader.Value;
							target.QW = value4;
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class TUC : BE<IHY>
	{
		private FQC baseReader;

		private IJC actionReader;

		public TUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static TUC UE(string name)
		{
			TUC tUC = ZE.R<TUC>(name);
			if (tUC == null)
			{
				tUC = new TUC(name);
				ZE.Q(tUC);
			}
			return tUC;
		}

		/// <summary>
		/// Reads the action list. Only Action children are collected, and other children are
		/// skipped.
		/// </summary>
		public override void WE(XmlReader reader, IHY target)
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
					string localName = reader.LocalName;
					if (localName == "Actions")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<KSY> list = new List<KSY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "Action")
								{
									this.actionReader = IJC.UE("Action");
									list.Add(this.actionReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "Action");
								}
							}
							AE(xmlReader);
						}
						// A present but empty Actions element gives an empty array rather than
						// null.
						target.KW = list.ToArray();
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	/// <summary>
	/// Adds no fields of its own, so every element is handed to the shared fallback reader.
	/// </summary>
	internal class JUC : BE<BHY>
	{
		private FQC baseReader;

		public JUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static JUC UE(string name)
		{
			JUC jUC = ZE.R<JUC>(name);
			if (jUC == null)
			{
				jUC = new JUC(name);
				ZE.Q(jUC);
			}
			return jUC;
		}

		public override void WE(XmlReader reader, BHY target)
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
					this.baseReader.WE(reader, target);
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

	internal class RUC : BE<FHY>
	{
		private FQC baseReader;

		private BJC userParametersReader;

		public RUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static RUC UE(string name)
		{
			RUC rUC = ZE.R<RUC>(name);
			if (rUC == null)
			{
				rUC = new RUC(name);
				ZE.Q(rUC);
			}
			return rUC;
		}

		/// <summary>
		/// Reads add-in requests. Extension ids and user parameters have their own branches, and
		/// everything else goes to the fallback reader.
		/// </summary>
		public override void WE(XmlReader reader, FHY target)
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
					string localName = reader.LocalName;
					if (localName == "RequestedExtensionIds")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "String")
								{
									// Each String child adds its text node's value. An empty
									// String element is added as whatever value the reader sees
									// after one Read.
									xmlReader.Read();
									string value2 = xmlReader.Value;
									list.Add(value2);
								}
							}
							AE(xmlReader);
						}
						target.UW = list.ToArray();
					}
					else if (localName == "UserParameters")
					{
						this.userParametersReader = BJC.UE("UserParameters");
						target.GW = this.userParametersReader.WE(reader.ReadSubtree());
						TE(reader, "UserParameters");
					}
					else if (localName == "IsDebug")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False", ignoring case and
							// surrounding whitespace. "1" or "0" throws FormatException, unlike
							// ReadContentAsBoolean above.
							target.LW = Convert.ToBoolean(value);
							// Marks that IsDebug was present with content, so a false value can be
							// told apart from one never sent.
							target.NW = true;
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class QUC : BE<XHY>
	{
		private FQC baseReader;

		private LQC itemShapeReader;

		private GZ distinguishedFolderReader;

		private KZ folderIdReader;

		private FJC conversationReader;

		public QUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static QUC UE(string name)
		{
			QUC qUC = ZE.R<QUC>(name);
			if (qUC == null)
			{
				qUC = new QUC(name);
				ZE.Q(qUC);
			}
			return qUC;
		}

		/// <summary>
		/// Reads a conversation lookup. Each optional scalar is paired with a flag that is set only
		/// when the element carried text.
		/// </summary>
		public override void WE(XmlReader reader, XHY target)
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
					string localName = reader.LocalName;
					switch (localName)
					{
					case "ItemShape":
						this.itemShapeReader = LQC.UE("ItemShape");
						target.EW = this.itemShapeReader.WE(reader.ReadSubtree());
						TE(reader, "ItemShape");
						break;
					case "FoldersToIgnore":
					{
						// Both folder id kinds go into one array of the shared base type, in
						// document order.
						XmlReader xmlReader = reader.ReadSubtree();
						List<XDY> list = new List<XDY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "DistinguishedFolderId")
								{
									this.distinguishedFolderReader = GZ.UE("DistinguishedFolderId");
									list.Add((XDY)this.distinguishedFolderReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "DistinguishedFolderId");
								}
								else if (text == "FolderId")
								{
									this.folderIdReader = KZ.UE("FolderId");
									list.Add((XDY)this.folderIdReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "FolderId");
								}
							}
							AE(xmlReader);
						}
						target.SW = list.ToArray();
						break;
					}
					case "MaxItemsToReturn":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToInt32 throws FormatException for non-numeric text and
							// OverflowException outside the Int32 range, for example "2147483648".
							target.VW = Convert.ToInt32(value);
							// Set only after a successful parse, so a failed conversion leaves
							// this flag unset.
							target.ZW = true;
						}
						break;
					}
					case "SortOrder":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							// The enum text is converted by a helper. ZW-style presence flags are
							// set only after conversion returns.
							target.HW = QHC.D(value2);
							target.PW = true;
						}
						break;
					}
					case "MailboxScope":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.IW = OVC.D(value3);
							target.BW = true;
						}
						break;
					}
					case "Conversations":
					{
						XmlReader xmlReader2 = reader.ReadSubtree();
						List<GSY> list2 = new List<GSY>();
						while (JE(xmlReader2))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text2 = xmlReader2.LocalName;
								if (text2 == "Conversation")
								{
									this.conversationReader = FJC.UE("Conversation");
									list2.Add(this.conversationReader.WE(xmlReader2.ReadSubtree()));
									TE(reader, "Conversation");
								}
							}
							AE(xmlReader2);
						}
						target.FW = list2.ToArray();
						break;
					}
					default:
						this.baseReader.WE(reader, target);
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

	internal class KUC : BE<MHY>
	{
		private FQC baseReader;

		private GZ distinguishedFolderReader;

		private KZ folderIdReader;

		public KUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static KUC UE(string name)
		{
			KUC kUC = ZE.R<KUC>(name);
			if (kUC == null)
			{
				kUC = new KUC(name);
				ZE.Q(kUC);
			}
			return kUC;
		}

		/// <summary>
		/// Reads a read-flag request. ReadFlag and SuppressReadReceipts have no presence flags, so
		/// an empty element leaves them at their default.
		/// </summary>
		public override void WE(XmlReader reader, MHY target)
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
					string localName = reader.LocalName;
					if (localName == "ReadFlag")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False", ignoring case.
							target.XW = Convert.ToBoolean(value2);
						}
					}
					else if (localName == "SuppressReadReceipts")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.MW = Convert.ToBoolean(value);
						}
					}
					else if (localName == "FolderIds")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<XDY> list = new List<XDY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "DistinguishedFolderId")
								{
									this.distinguishedFolderReader = GZ.UE("DistinguishedFolderId");
									list.Add((XDY)this.distinguishedFolderReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "DistinguishedFolderId");
								}
								else if (text == "FolderId")
								{
									this.folderIdReader = KZ.UE("FolderId");
									list.Add((XDY)this.folderIdReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "FolderId");
								}
							}
							AE(xmlReader);
						}
						target.DY = list.ToArray();
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class UUC : BE<DPY>
	{
		private FQC baseReader;

		public UUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static UUC UE(string name)
		{
			UUC uUC = ZE.R<UUC>(name);
			if (uUC == null)
			{
				uUC = new UUC(name);
				ZE.Q(uUC);
			}
			return uUC;
		}

		/// <summary>
		/// Reads a discovery search page request. Mailboxes are legacy DN strings, and paging
		/// values each carry a presence flag.
		/// </summary>
		public override void WE(XmlReader reader, DPY target)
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
					string localName = reader.LocalName;
					if (localName == "Mailboxes")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "LegacyDN")
								{
									xmlReader.Read();
									string value5 = xmlReader.Value;
									list.Add(value5);
								}
							}
							AE(xmlReader);
						}
						target.CY = list.ToArray();
					}
					else if (localName == "PageSize")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value4 = reader.Value;
							// Throws on non-numeric or out-of-range text. The presence flag below
							// stays unset in that case.
							target.WY = Convert.ToInt32(value4);
							target.YY = true;
						}
					}
					else if (localName == "PageItemReference")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.OY = value3;
						}
					}
					else if (localName == "PageDirection")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.AY = KHC.D(value2);
							target.TY = true;
						}
					}
					else if (localName == "SearchArchiveOnly")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.JY = Convert.ToBoolean(value);
							target.RY = true;
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class GUC : BE<CPY>
	{
		private FQC baseReader;

		public GUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static GUC UE(string name)
		{
			GUC gUC = ZE.R<GUC>(name);
			if (gUC == null)
			{
				gUC = new GUC(name);
				ZE.Q(gUC);
			}
			return gUC;
		}

		/// <summary>
		/// The same mailbox and archive-only handling as the paging reader, without the paging
		/// fields.
		/// </summary>
		public override void WE(XmlReader reader, CPY target)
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
					string localName = reader.LocalName;
					if (localName == "Mailboxes")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "LegacyDN")
								{
									xmlReader.Read();
									string value2 = xmlReader.Value;
									list.Add(value2);
								}
							}
							AE(xmlReader);
						}
						target.CY = list.ToArray();
					}
					else if (localName == "SearchArchiveOnly")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.JY = Convert.ToBoolean(value);
							target.RY = true;
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class LUC : BE<WPY>
	{
		private FQC baseReader;

		public LUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static LUC UE(string name)
		{
			LUC lUC = ZE.R<LUC>(name);
			if (lUC == null)
			{
				lUC = new LUC(name);
				ZE.Q(lUC);
			}
			return lUC;
		}

		/// <summary>
		/// Reads a mailbox hold request. Here mailboxes are String children rather than LegacyDN,
		/// and string fields have no presence flags, so null means absent or empty.
		/// </summary>
		public override void WE(XmlReader reader, WPY target)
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
					switch (localName)
					{
					case "ActionType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.QY = HoldActionTypeParser.Parse(value);
						}
						break;
					case "HoldId":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.KY = value2;
						}
						break;
					}
					case "Query":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.UY = value3;
						}
						break;
					}
					case "Mailboxes":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "String")
								{
									xmlReader.Read();
									string value4 = xmlReader.Value;
									list.Add(value4);
								}
							}
							AE(xmlReader);
						}
						target.CY = list.ToArray();
						break;
					}
					case "Language":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value5 = reader.Value;
							target.GY = value5;
						}
						break;
					}
					case "IncludeNonIndexableItems":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value6 = reader.Value;
							target.LY = Convert.ToBoolean(value6);
							target.NY = true;
						}
						break;
					}
					case "Deduplication":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value7 = reader.Value;
							target.EY = Convert.ToBoolean(value7);
							target.SY = true;
						}
						break;
					}
					case "InPlaceHoldIdentity":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value8 = reader.Value;
							target.VY = value8;
						}
						break;
					}
					case "ItemHoldPeriod":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value9 = reader.Value;
							// The hold period is kept as raw text, with no parsing or validation
							// here.
							target.ZY = value9;
						}
						break;
					}
					default:
						this.baseReader.WE(reader, target);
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

	internal class NUC : BE<YPY>
	{
		private FQC baseReader;

		public NUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static NUC UE(string name)
		{
			NUC nUC = ZE.R<NUC>(name);
			if (nUC == null)
			{
				nUC = new NUC(name);
				ZE.Q(nUC);
			}
			return nUC;
		}

		/// <summary>
		/// Only HoldId is handled directly, and all other elements go to the fallback reader.
		/// </summary>
		public override void WE(XmlReader reader, YPY target)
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
					if (localName == "HoldId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.KY = value;
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class EUC : BE<OPY>
	{
		private FQC baseReader;

		public EUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static EUC UE(string name)
		{
			EUC eUC = ZE.R<EUC>(name);
			if (eUC == null)
			{
				eUC = new EUC(name);
				ZE.Q(eUC);
			}
			return eUC;
		}

		/// <summary>
		/// Reads a discovery search configuration request. The two booleans carry presence flags,
		/// and SearchId does not.
		/// </summary>
		public override void WE(XmlReader reader, OPY target)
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
					string localName = reader.LocalName;
					if (localName == "SearchId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.HY = value3;
						}
					}
					else if (localName == "ExpandGroupMembership")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.PY = Convert.ToBoolean(value2);
							target.IY = true;
						}
					}
					else if (localName == "InPlaceHoldConfigurationOnly")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.BY = Convert.ToBoolean(value);
							target.FY = true;
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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

	internal class SUC : BE<APY>
	{
		private FQC baseReader;

		private YX mailboxQueryReader;

		private XJC previewShapeReader;

		private XRC sortByReader;

		public SUC(string name) : base(name)
		{
			this.baseReader = FQC.UE(null);
		}

		public static SUC UE(string name)
		{
			SUC sUC = ZE.R<SUC>(name);
			if (sUC == null)
			{
				sUC = new SUC(name);
				ZE.Q(sUC);
			}
			return sUC;
		}

		/// <summary>
		/// Reads a search preview request. The nested shape and sort elements are parsed by their
		/// own readers from subtrees, and scalars are parsed inline.
		/// </summary>
		public override void WE(XmlReader reader, APY target)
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
					string localName = reader.LocalName;
					switch (localName)
					{
					case "SearchQueries":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<VTY> list = new List<VTY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "MailboxQuery")
								{
									this.mailboxQueryReader = YX.UE("MailboxQuery");
									list.Add(this.mailboxQueryReader.WE(xmlReader.ReadSubtree()));
									TE(reader, "MailboxQuery");
								}
							}
							AE(xmlReader);
						}
						target.XY = list.ToArray();
						break;
					}
					case "ResultType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value6 = reader.Value;
							// ResultType sets no presence flag, so an empty element leaves the
							// default enum value.
							target.MY = AVC.D(value6);
						}
						break;
					case "PreviewItemResponseShape":
						this.previewShapeReader = XJC.UE("PreviewItemResponseShape");
						target.DO = this.previewShapeReader.WE(reader.ReadSubtree());
						TE(reader, "PreviewItemResponseShape");
						break;
					case "SortBy":
						this.sortByReader = XRC.UE("SortBy");
						target.CO = this.sortByReader.WE(reader.ReadSubtree());
						TE(reader, "SortBy");
						break;
					case "Language":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value5 = reader.Value;
							target.GY = value5;
						}
						break;
					case "Deduplication":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value4 = reader.Value;
							target.EY = Convert.ToBoolean(value4);
							target.SY = true;
						}
						break;
					case "PageSize":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							// Throws on non-numeric or out-of-range page sizes, and the flag is
							// set only after a successful parse.
							target.WY = Convert.ToInt32(value3);
							target.YY = true;
						}
						break;
					case "PageItemReference":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.OY = value2;
						}
						break;
					case "PageDirection":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.AY = KHC.D(value);
							target.TY = true;
						}
						break;
					default:
						this.baseReader.WE(reader, target);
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
}
