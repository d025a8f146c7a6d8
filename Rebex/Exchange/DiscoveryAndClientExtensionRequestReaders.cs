/*
 * Turns XML request bodies into request objects, with one reader class per request type. Each
 * reader is obtained through its static GetReader, which returns the instance already kept in
 * XmlReaderCache under the given name, or creates and registers one if none is there. Read walks
 * the nodes of the current element and matches each element or attribute by local name to a
 * property of the target. Any name it does not match goes to a shared BaseRequestReader, so every
 * reader fills the common request fields the same way. Nested objects and lists are parsed by
 * other cached readers working on ReadSubtree views of the element.
 */
using Rebex;
using System;
using System.Collections.Generic;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Fills ItemIds, a list that mixes four kinds of id, plus the IsJunk and MoveItem flags;
	/// everything else goes to the base reader.
	/// </summary>
	internal class MarkAsJunkRequestReader : XmlObjectReader<MarkAsJunkType>
	{
		/// <summary>
		/// Reader for the fields shared by all requests, fetched from the cache under a null name.
		/// It receives every element or attribute that this class does not match itself.
		/// </summary>
		private BaseRequestReader baseReader;

		/// <summary>
		/// The next four fields are child readers for the four id kinds. Each is reassigned from
		/// the cache every time its element is met, so a field only holds the most recently used
		/// instance.
		/// </summary>
		private RecurringMasterItemIdRangesReader rangesReader;

		private RecurringMasterItemIdReader masterItemReader;

		private ItemIdReader itemIdReader;

		private OccurrenceItemIdReader occurrenceReader;

		/// <summary>
		/// The base reader is resolved once here, so every Read call on this instance uses the same
		/// one.
		/// </summary>
		public MarkAsJunkRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Works as find-or-create. A second call with the same name returns the instance
		/// registered by the first, so that instance and the child reader references in its fields
		/// are shared by every caller using that name.
		/// </summary>
		public static MarkAsJunkRequestReader GetReader(string name)
		{
			MarkAsJunkRequestReader wUC = XmlReaderCache.Find<MarkAsJunkRequestReader>(name);
			if (wUC == null)
			{
				wUC = new MarkAsJunkRequestReader(name);
				XmlReaderCache.Add(wUC);
			}
			return wUC;
		}

		/// <summary>
		/// Reads until HasMoreNodes reports no more nodes, writing matched values straight into
		/// target, so fields that never appear keep whatever value target already had.
		/// </summary>
		public override void Read(XmlReader reader, MarkAsJunkType target)
		{
			// When IsAtStart holds, Advance runs once before the loop, so the first pass looks at
			// the node after the starting position.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				// Only element and attribute nodes are dispatched; text, whitespace and end tags
				// go straight to the advance step below.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "ItemIds")
					{
						// ReadSubtree returns a reader limited to this element and its
						// descendants, so the inner loop ends at the wrapper's end tag.
						XmlReader xmlReader = reader.ReadSubtree();
						// Ids of different kinds share one list in document order. For example,
						// ItemId, OccurrenceItemId, ItemId gives a three-element array holding
						// those concrete types in that order. A child with any other name adds
						// nothing.
						List<BaseItemId> list = new List<BaseItemId>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "RecurringMasterItemIdRanges")
								{
									this.rangesReader = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
									// Each id is parsed by its own cached reader over a subtree
									// view of just that child element.
									list.Add(this.rangesReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "RecurringMasterItemIdRanges");
								}
								else if (text == "RecurringMasterItemId")
								{
									this.masterItemReader = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
									list.Add(this.masterItemReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "RecurringMasterItemId");
								}
								else if (text == "ItemId")
								{
									this.itemIdReader = ItemIdReader.GetReader("ItemId");
									list.Add(this.itemIdReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "ItemId");
								}
								else if (text == "OccurrenceItemId")
								{
									this.occurrenceReader = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
									list.Add(this.occurrenceReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "OccurrenceItemId");
								}
							}
							Advance(xmlReader);
						}
						// A wrapper with no recognised children produces an empty array, not null.
						// A second ItemIds element replaces the first array instead of adding to
						// it.
						target.ItemIds = list.ToArray();
					}
					else if (localName == "IsJunk")
					{
						// Read with ReadContentAsBoolean rather than Convert.ToBoolean, which the
						// other readers here use, so XML Schema boolean spellings apply.
						target.IsJunk = reader.ReadContentAsBoolean();
					}
					else if (localName == "MoveItem")
					{
						target.MoveItem = reader.ReadContentAsBoolean();
					}
					else
					{
						// Names not matched above are handed to the base reader, which fills the
						// request fields this target shares with other requests.
						this.baseReader.Read(reader, target);
					}
				}
				// Advances only when NeedsAdvance is set; HasMoreNodes then decides whether the
				// loop runs again.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Matches no names of its own: every element or attribute of the request is passed to the base
	/// reader.
	/// </summary>
	internal class GetAppMarketplaceUrlReader : XmlObjectReader<GetAppMarketplaceUrlType>
	{
		private BaseRequestReader baseReader;

		public GetAppMarketplaceUrlReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetAppMarketplaceUrlReader GetReader(string name)
		{
			GetAppMarketplaceUrlReader yUC = XmlReaderCache.Find<GetAppMarketplaceUrlReader>(name);
			if (yUC == null)
			{
				yUC = new GetAppMarketplaceUrlReader(name);
				XmlReaderCache.Add(yUC);
			}
			return yUC;
		}

		public override void Read(XmlReader reader, GetAppMarketplaceUrlType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					this.baseReader.Read(reader, target);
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
	/// Has the same shape as the marketplace URL reader; only the shared base fields are read.
	/// </summary>
	internal class GetAppManifestsReader : XmlObjectReader<GetAppManifestsType>
	{
		private BaseRequestReader baseReader;

		public GetAppManifestsReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetAppManifestsReader GetReader(string name)
		{
			GetAppManifestsReader oUC = XmlReaderCache.Find<GetAppManifestsReader>(name);
			if (oUC == null)
			{
				oUC = new GetAppManifestsReader(name);
				XmlReaderCache.Add(oUC);
			}
			return oUC;
		}

		public override void Read(XmlReader reader, GetAppManifestsType target)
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
					this.baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// The loop condition is stored in a local and then tested; this behaves the same
				// as testing HasMoreNodes directly.
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}

	/// <summary>
	/// Fills four text properties, each stored as the raw string with no parsing.
	/// </summary>
	internal class SetEncryptionConfigurationRequestReader : XmlObjectReader<SetEncryptionConfigurationType>
	{
		private BaseRequestReader baseReader;

		public SetEncryptionConfigurationRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static SetEncryptionConfigurationRequestReader GetReader(string name)
		{
			SetEncryptionConfigurationRequestReader aUC = XmlReaderCache.Find<SetEncryptionConfigurationRequestReader>(name);
			if (aUC == null)
			{
				aUC = new SetEncryptionConfigurationRequestReader(name);
				XmlReaderCache.Add(aUC);
			}
			return aUC;
		}

		public override void Read(XmlReader reader, SetEncryptionConfigurationType target)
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
					if (localName == "ImageBase64")
					{
						// An empty element such as <ImageBase64/> has no child node, so the
						// property is left unchanged. Otherwise Read moves onto the first child,
						// and the Value of that node is stored.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.ImageBase64 = value;
						}
					}
					else if (localName == "EmailText")
					{
						// Follows the same empty-element rule as ImageBase64.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.EmailText = value2;
						}
					}
					else if (localName == "PortalText")
					{
						// Follows the same empty-element rule; the text is stored as is.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.PortalText = value3;
						}
					}
					else if (localName == "DisclaimerText")
					{
						// Follows the same empty-element rule; the text is stored as is.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value4 = reader.Value;
							target.DisclaimerText = value4;
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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
	/// Fills Actions with the Action children, each parsed by SetClientExtensionActionReader; all
	/// other names go to the base reader.
	/// </summary>
	internal class SetClientExtensionRequestReader : XmlObjectReader<SetClientExtensionType>
	{
		private BaseRequestReader baseReader;

		/// <summary>
		/// Cached reader for a single Action element, refreshed from the cache on every match.
		/// </summary>
		private SetClientExtensionActionReader actionReader;

		public SetClientExtensionRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static SetClientExtensionRequestReader GetReader(string name)
		{
			SetClientExtensionRequestReader tUC = XmlReaderCache.Find<SetClientExtensionRequestReader>(name);
			if (tUC == null)
			{
				tUC = new SetClientExtensionRequestReader(name);
				XmlReaderCache.Add(tUC);
			}
			return tUC;
		}

		public override void Read(XmlReader reader, SetClientExtensionType target)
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
					string localName = reader.LocalName;
					if (localName == "Actions")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Only children named Action are collected. An Actions element with none
						// produces an empty array, and a repeated Actions element replaces the
						// earlier array.
						List<SetClientExtensionAction> list = new List<SetClientExtensionAction>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "Action")
								{
									this.actionReader = SetClientExtensionActionReader.GetReader("Action");
									list.Add(this.actionReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "Action");
								}
							}
							Advance(xmlReader);
						}
						target.Actions = list.ToArray();
					}
					else
					{
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Matches no names itself: every element or attribute is handed to the base reader, which
	/// fills the target.
	/// </summary>
	internal class JUC : XmlObjectReader<BHY>
	{
		private BaseRequestReader baseReader;

		public JUC(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Cached per name in the same way as every other reader here.
		/// </summary>
		public static JUC GetReader(string name)
		{
			JUC jUC = XmlReaderCache.Find<JUC>(name);
			if (jUC == null)
			{
				jUC = new JUC(name);
				XmlReaderCache.Add(jUC);
			}
			return jUC;
		}

		public override void Read(XmlReader reader, BHY target)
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
					this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Fills a list of requested extension id strings, a nested UserParameters object and an
	/// optional IsDebug flag.
	/// </summary>
	internal class GetClientExtensionRequestReader : XmlObjectReader<GetClientExtensionType>
	{
		private BaseRequestReader baseReader;

		/// <summary>
		/// Reader for the UserParameters element, fetched under that fixed name each time the
		/// element appears.
		/// </summary>
		private GetClientExtensionUserParametersReader userParametersReader;

		public GetClientExtensionRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetClientExtensionRequestReader GetReader(string name)
		{
			GetClientExtensionRequestReader rUC = XmlReaderCache.Find<GetClientExtensionRequestReader>(name);
			if (rUC == null)
			{
				rUC = new GetClientExtensionRequestReader(name);
				XmlReaderCache.Add(rUC);
			}
			return rUC;
		}

		public override void Read(XmlReader reader, GetClientExtensionType target)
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
					string localName = reader.LocalName;
					if (localName == "RequestedExtensionIds")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Each String child adds the Value of the node that follows its start tag,
						// which is its text. Children with other names add nothing.
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "String")
								{
									xmlReader.Read();
									string value2 = xmlReader.Value;
									list.Add(value2);
								}
							}
							Advance(xmlReader);
						}
						target.RequestedExtensionIds = list.ToArray();
					}
					else if (localName == "UserParameters")
					{
						// Parsed by a cached GetClientExtensionUserParametersReader through
						// ReadSubtree, which keeps it to this element and its descendants. The
						// result replaces any earlier UserParameters.
						this.userParametersReader = GetClientExtensionUserParametersReader.GetReader("UserParameters");
						target.UserParameters = this.userParametersReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "UserParameters");
					}
					else if (localName == "IsDebug")
					{
						// IsDebugSpecified is set only when the element has content, so <IsDebug/>
						// leaves both fields unchanged. For example, <IsDebug>True</IsDebug> sets
						// IsDebug to true and IsDebugSpecified to true. Convert.ToBoolean accepts
						// only "true" or "false" in any case; text such as "1" throws
						// FormatException.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.IsDebug = Convert.ToBoolean(value);
							target.IsDebugSpecified = true;
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Fills the item shape, folders to ignore, a result limit, sort order, mailbox scope and a
	/// list of conversations, choosing the branch with a switch on the local name.
	/// </summary>
	internal class GetConversationItemsRequestReader : XmlObjectReader<GetConversationItemsType>
	{
		private BaseRequestReader baseReader;

		private ItemShapeReader itemShapeReader;

		private DistinguishedFolderIdReader distinguishedFolderReader;

		private FolderIdReader folderIdReader;

		private ConversationRequestReader conversationReader;

		public GetConversationItemsRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetConversationItemsRequestReader GetReader(string name)
		{
			GetConversationItemsRequestReader qUC = XmlReaderCache.Find<GetConversationItemsRequestReader>(name);
			if (qUC == null)
			{
				qUC = new GetConversationItemsRequestReader(name);
				XmlReaderCache.Add(qUC);
			}
			return qUC;
		}

		public override void Read(XmlReader reader, GetConversationItemsType target)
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
					string localName = reader.LocalName;
					switch (localName)
					{
					case "ItemShape":
						// The shape is parsed by a cached ItemShapeReader over a subtree view of
						// this element.
						this.itemShapeReader = ItemShapeReader.GetReader("ItemShape");
						target.ItemShape = this.itemShapeReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ItemShape");
						break;
					case "FoldersToIgnore":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Folder ids of both kinds share one BaseFolderId list in document order.
						// Other child names are skipped, and an empty wrapper yields an empty
						// array.
						List<BaseFolderId> list = new List<BaseFolderId>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "DistinguishedFolderId")
								{
									this.distinguishedFolderReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
									list.Add(this.distinguishedFolderReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "DistinguishedFolderId");
								}
								else if (text == "FolderId")
								{
									this.folderIdReader = FolderIdReader.GetReader("FolderId");
									list.Add(this.folderIdReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "FolderId");
								}
							}
							Advance(xmlReader);
						}
						target.FoldersToIgnore = list.ToArray();
						break;
					}
					case "MaxItemsToReturn":
					{
						// Worked case: for <MaxItemsToReturn>25</MaxItemsToReturn>, Read steps
						// onto the text "25", Convert.ToInt32 gives 25, and the Specified flag
						// becomes true. Non-numeric text throws FormatException, and values beyond
						// the Int32 range throw OverflowException.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.MaxItemsToReturn = Convert.ToInt32(value);
							target.MaxItemsToReturnSpecified = true;
						}
						break;
					}
					case "SortOrder":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							// The text becomes an enum through
							// ConversationNodeSortOrderTextParser. SortOrderSpecified is set only
							// after Parse returns, so a throwing Parse leaves the flag unchanged.
							target.SortOrder = ConversationNodeSortOrderTextParser.Parse(value2);
							target.SortOrderSpecified = true;
						}
						break;
					}
					case "MailboxScope":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							// Uses the same pattern with MailboxSearchLocationTypeTextParser; an
							// empty element leaves MailboxScope and its flag untouched.
							target.MailboxScope = MailboxSearchLocationTypeTextParser.Parse(value3);
							target.MailboxScopeSpecified = true;
						}
						break;
					}
					case "Conversations":
					{
						XmlReader xmlReader2 = reader.ReadSubtree();
						// Each Conversation child is parsed by ConversationRequestReader; children
						// with other names are ignored.
						List<ConversationRequestType> list2 = new List<ConversationRequestType>();
						while (HasSubtreeNodes(xmlReader2))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text2 = xmlReader2.LocalName;
								if (text2 == "Conversation")
								{
									this.conversationReader = ConversationRequestReader.GetReader("Conversation");
									list2.Add(this.conversationReader.Read(xmlReader2.ReadSubtree()));
									SkipToEndElement(reader, "Conversation");
								}
							}
							Advance(xmlReader2);
						}
						target.Conversations = list2.ToArray();
						break;
					}
					default:
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Fills two booleans and a list of folder ids; every other name goes to the base reader.
	/// </summary>
	internal class MarkAllItemsAsReadRequestReader : XmlObjectReader<MarkAllItemsAsReadType>
	{
		private BaseRequestReader baseReader;

		private DistinguishedFolderIdReader distinguishedFolderReader;

		private FolderIdReader folderIdReader;

		public MarkAllItemsAsReadRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static MarkAllItemsAsReadRequestReader GetReader(string name)
		{
			MarkAllItemsAsReadRequestReader kUC = XmlReaderCache.Find<MarkAllItemsAsReadRequestReader>(name);
			if (kUC == null)
			{
				kUC = new MarkAllItemsAsReadRequestReader(name);
				XmlReaderCache.Add(kUC);
			}
			return kUC;
		}

		public override void Read(XmlReader reader, MarkAllItemsAsReadType target)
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
					string localName = reader.LocalName;
					if (localName == "ReadFlag")
					{
						// Neither boolean here has a Specified flag, so an empty element leaves
						// the property as it was and nothing records that the element was seen.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							// Convert.ToBoolean accepts only "true" or "false", ignoring case; any
							// other text throws FormatException.
							target.ReadFlag = Convert.ToBoolean(value2);
						}
					}
					else if (localName == "SuppressReadReceipts")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.SuppressReadReceipts = Convert.ToBoolean(value);
						}
					}
					else if (localName == "FolderIds")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Works like FoldersToIgnore in the conversation reader: both folder id
						// kinds go into one list in document order.
						List<BaseFolderId> list = new List<BaseFolderId>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "DistinguishedFolderId")
								{
									this.distinguishedFolderReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
									list.Add(this.distinguishedFolderReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "DistinguishedFolderId");
								}
								else if (text == "FolderId")
								{
									this.folderIdReader = FolderIdReader.GetReader("FolderId");
									list.Add(this.folderIdReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "FolderId");
								}
							}
							Advance(xmlReader);
						}
						target.FolderIds = list.ToArray();
					}
					else
					{
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Fills a list of mailbox strings, paging fields and an archive-only flag.
	/// </summary>
	internal class GetNonIndexableItemDetailsRequestReader : XmlObjectReader<GetNonIndexableItemDetailsType>
	{
		private BaseRequestReader baseReader;

		public GetNonIndexableItemDetailsRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetNonIndexableItemDetailsRequestReader GetReader(string name)
		{
			GetNonIndexableItemDetailsRequestReader uUC = XmlReaderCache.Find<GetNonIndexableItemDetailsRequestReader>(name);
			if (uUC == null)
			{
				uUC = new GetNonIndexableItemDetailsRequestReader(name);
				XmlReaderCache.Add(uUC);
			}
			return uUC;
		}

		public override void Read(XmlReader reader, GetNonIndexableItemDetailsType target)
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
					string localName = reader.LocalName;
					if (localName == "Mailboxes")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Only LegacyDN children are collected, each as the Value of the node
						// right after its start tag.
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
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
							Advance(xmlReader);
						}
						target.Mailboxes = list.ToArray();
					}
					else if (localName == "PageSize")
					{
						// For example, <PageSize>50</PageSize> sets PageSize to 50 and
						// PageSizeSpecified to true; an empty element changes neither.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value4 = reader.Value;
							target.PageSize = Convert.ToInt32(value4);
							target.PageSizeSpecified = true;
						}
					}
					else if (localName == "PageItemReference")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							// Kept as a raw string with no Specified flag, so only its presence in
							// the XML sets it.
							target.PageItemReference = value3;
						}
					}
					else if (localName == "PageDirection")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							// Text is mapped by SearchPageDirectionTypeTextParser, and the
							// Specified flag is set after a successful parse.
							target.PageDirection = SearchPageDirectionTypeTextParser.Parse(value2);
							target.PageDirectionSpecified = true;
						}
					}
					else if (localName == "SearchArchiveOnly")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.SearchArchiveOnly = Convert.ToBoolean(value);
							target.SearchArchiveOnlySpecified = true;
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Uses the same Mailboxes and SearchArchiveOnly handling as the non-indexable details reader,
	/// without the paging fields.
	/// </summary>
	internal class GetNonIndexableItemStatisticsRequestReader : XmlObjectReader<GetNonIndexableItemStatisticsType>
	{
		private BaseRequestReader baseReader;

		public GetNonIndexableItemStatisticsRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetNonIndexableItemStatisticsRequestReader GetReader(string name)
		{
			GetNonIndexableItemStatisticsRequestReader gUC = XmlReaderCache.Find<GetNonIndexableItemStatisticsRequestReader>(name);
			if (gUC == null)
			{
				gUC = new GetNonIndexableItemStatisticsRequestReader(name);
				XmlReaderCache.Add(gUC);
			}
			return gUC;
		}

		public override void Read(XmlReader reader, GetNonIndexableItemStatisticsType target)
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
					string localName = reader.LocalName;
					if (localName == "Mailboxes")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// LegacyDN children are collected in document order; an empty Mailboxes
						// element gives an empty array.
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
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
							Advance(xmlReader);
						}
						target.Mailboxes = list.ToArray();
					}
					else if (localName == "SearchArchiveOnly")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.SearchArchiveOnly = Convert.ToBoolean(value);
							target.SearchArchiveOnlySpecified = true;
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Fills hold settings: an action type, two ids, a query, a mailbox list, a language, two
	/// optional booleans and a hold period, with a switch on the local name choosing the branch.
	/// </summary>
	internal class SetHoldOnMailboxesRequestReader : XmlObjectReader<SetHoldOnMailboxesType>
	{
		private BaseRequestReader baseReader;

		public SetHoldOnMailboxesRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static SetHoldOnMailboxesRequestReader GetReader(string name)
		{
			SetHoldOnMailboxesRequestReader lUC = XmlReaderCache.Find<SetHoldOnMailboxesRequestReader>(name);
			if (lUC == null)
			{
				lUC = new SetHoldOnMailboxesRequestReader(name);
				XmlReaderCache.Add(lUC);
			}
			return lUC;
		}

		public override void Read(XmlReader reader, SetHoldOnMailboxesType target)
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
					switch (localName)
					{
					case "ActionType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// HoldActionTypeParser maps the text to ActionType; no Specified flag
							// is set for this field.
							target.ActionType = HoldActionTypeParser.Parse(value);
						}
						break;
					case "HoldId":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.HoldId = value2;
						}
						break;
					}
					case "Query":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.Query = value3;
						}
						break;
					}
					case "Mailboxes":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Mailbox entries here come from String children, not from the LegacyDN
						// children used by the non-indexable readers.
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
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
							Advance(xmlReader);
						}
						target.Mailboxes = list.ToArray();
						break;
					}
					case "Language":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value5 = reader.Value;
							target.Language = value5;
						}
						break;
					}
					case "IncludeNonIndexableItems":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value6 = reader.Value;
							// Sets the value and then its Specified flag, but only when the
							// element has content.
							target.IncludeNonIndexableItems = Convert.ToBoolean(value6);
							target.IncludeNonIndexableItemsSpecified = true;
						}
						break;
					}
					case "Deduplication":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value7 = reader.Value;
							target.Deduplication = Convert.ToBoolean(value7);
							target.DeduplicationSpecified = true;
						}
						break;
					}
					case "InPlaceHoldIdentity":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value8 = reader.Value;
							target.InPlaceHoldIdentity = value8;
						}
						break;
					}
					case "ItemHoldPeriod":
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value9 = reader.Value;
							// Stored as the raw string; nothing here parses it.
							target.ItemHoldPeriod = value9;
						}
						break;
					}
					default:
						this.baseReader.Read(reader, target);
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
	/// Matches only HoldId; every other name goes to the base reader.
	/// </summary>
	internal class GetHoldOnMailboxesRequestReader : XmlObjectReader<GetHoldOnMailboxesType>
	{
		private BaseRequestReader baseReader;

		public GetHoldOnMailboxesRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetHoldOnMailboxesRequestReader GetReader(string name)
		{
			GetHoldOnMailboxesRequestReader nUC = XmlReaderCache.Find<GetHoldOnMailboxesRequestReader>(name);
			if (nUC == null)
			{
				nUC = new GetHoldOnMailboxesRequestReader(name);
				XmlReaderCache.Add(nUC);
			}
			return nUC;
		}

		public override void Read(XmlReader reader, GetHoldOnMailboxesType target)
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
					if (localName == "HoldId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.HoldId = value;
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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
	/// Fills a search id and two optional booleans; each boolean is paired with a Specified flag
	/// that is set only when text is present.
	/// </summary>
	internal class GetDiscoverySearchConfigurationRequestReader : XmlObjectReader<GetDiscoverySearchConfigurationType>
	{
		private BaseRequestReader baseReader;

		public GetDiscoverySearchConfigurationRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static GetDiscoverySearchConfigurationRequestReader GetReader(string name)
		{
			GetDiscoverySearchConfigurationRequestReader eUC = XmlReaderCache.Find<GetDiscoverySearchConfigurationRequestReader>(name);
			if (eUC == null)
			{
				eUC = new GetDiscoverySearchConfigurationRequestReader(name);
				XmlReaderCache.Add(eUC);
			}
			return eUC;
		}

		public override void Read(XmlReader reader, GetDiscoverySearchConfigurationType target)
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
					string localName = reader.LocalName;
					if (localName == "SearchId")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							target.SearchId = value3;
						}
					}
					else if (localName == "ExpandGroupMembership")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.ExpandGroupMembership = Convert.ToBoolean(value2);
							target.ExpandGroupMembershipSpecified = true;
						}
					}
					else if (localName == "InPlaceHoldConfigurationOnly")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.InPlaceHoldConfigurationOnly = Convert.ToBoolean(value);
							target.InPlaceHoldConfigurationOnlySpecified = true;
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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

	/// <summary>
	/// Fills a list of mailbox queries, the result type, a preview shape, a sort field, a language,
	/// deduplication and paging fields.
	/// </summary>
	internal class SearchMailboxesRequestReader : XmlObjectReader<SearchMailboxesType>
	{
		private BaseRequestReader baseReader;

		private MailboxQueryReader mailboxQueryReader;

		private PreviewItemResponseShapeReader previewShapeReader;

		/// <summary>
		/// Holds a FieldOrderReader fetched under the key "SortBy". It is therefore a separate
		/// cache entry from any FieldOrderReader registered under another name.
		/// </summary>
		private FieldOrderReader sortByReader;

		public SearchMailboxesRequestReader(string name) : base(name)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public static SearchMailboxesRequestReader GetReader(string name)
		{
			SearchMailboxesRequestReader sUC = XmlReaderCache.Find<SearchMailboxesRequestReader>(name);
			if (sUC == null)
			{
				sUC = new SearchMailboxesRequestReader(name);
				XmlReaderCache.Add(sUC);
			}
			return sUC;
		}

		public override void Read(XmlReader reader, SearchMailboxesType target)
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
					string localName = reader.LocalName;
					switch (localName)
					{
					case "SearchQueries":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Only MailboxQuery children are parsed, each by a cached
						// MailboxQueryReader over its own subtree; an empty wrapper yields an
						// empty array.
						List<MailboxQuery> list = new List<MailboxQuery>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text == "MailboxQuery")
								{
									this.mailboxQueryReader = MailboxQueryReader.GetReader("MailboxQuery");
									list.Add(this.mailboxQueryReader.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "MailboxQuery");
								}
							}
							Advance(xmlReader);
						}
						target.SearchQueries = list.ToArray();
						break;
					}
					case "ResultType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value6 = reader.Value;
							// SearchResultTypeTextParser maps the text. ResultType has no
							// Specified flag, so an empty element leaves it unchanged.
							target.ResultType = SearchResultTypeTextParser.Parse(value6);
						}
						break;
					case "PreviewItemResponseShape":
						this.previewShapeReader = PreviewItemResponseShapeReader.GetReader("PreviewItemResponseShape");
						// The preview shape is parsed by its own cached reader confined to this
						// element by ReadSubtree.
						target.PreviewItemResponseShape = this.previewShapeReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PreviewItemResponseShape");
						break;
					case "SortBy":
						this.sortByReader = FieldOrderReader.GetReader("SortBy");
						target.SortBy = this.sortByReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SortBy");
						break;
					case "Language":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value5 = reader.Value;
							target.Language = value5;
						}
						break;
					case "Deduplication":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value4 = reader.Value;
							target.Deduplication = Convert.ToBoolean(value4);
							target.DeduplicationSpecified = true;
						}
						break;
					case "PageSize":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value3 = reader.Value;
							// For example, <PageSize>100</PageSize> gives PageSize 100 with
							// PageSizeSpecified true; text that is not an integer throws
							// FormatException from Convert.ToInt32.
							target.PageSize = Convert.ToInt32(value3);
							target.PageSizeSpecified = true;
						}
						break;
					case "PageItemReference":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.PageItemReference = value2;
						}
						break;
					case "PageDirection":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Uses the same parser as the non-indexable details reader, so both
							// requests accept the same page direction text.
							target.PageDirection = SearchPageDirectionTypeTextParser.Parse(value);
							target.PageDirectionSpecified = true;
						}
						break;
					default:
						// Any name outside the cases above, including those of the shared request
						// fields, falls through to the base reader.
						this.baseReader.Read(reader, target);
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
}
