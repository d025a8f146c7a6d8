using System;
using System.Xml;

namespace Rebex.Exchange
{
	using System.Collections.Generic;
	internal class QOC:BE<XGY> {
		JS itemIdParser;
		RS recurringMasterParser;
		LS recurringRangesParser;
		QS occurrenceParser;

		public QOC(string name):base(name) {}

		public static QOC UE(string name)
		{
			QOC instance=ZE.R<QOC>(name);
			if(instance==null){
				instance=new QOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Each recognised element only overwrites its own members, so an element missing from the
		/// response leaves the member, and its "was set" flag, at whatever value the target already
		/// had.
		/// </summary>
		public override void WE(XmlReader reader,XGY target) {
			if(OE(reader)) AE(reader);
			do {
				// Attributes are handled like elements here, so an attribute whose local name
				// matches a case is read the same way as a child element of that name.
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					string localName;
					switch(localName=reader.LocalName) {
						case "ConversationId":
							itemIdParser = JS.UE("ConversationId");
							target.D = itemIdParser.WE(reader.ReadSubtree());
							TE(reader,"ConversationId");
							break;
						case "ConversationTopic":
							// Without this check an empty element such as <ConversationTopic/>
							// would make Read move on to the next sibling and take its text as the
							// topic.
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string topic=reader.Value;
							target.C = topic;
							break;
						case "UniqueRecipients":
							// The list is built fresh for every occurrence, so an empty
							// <UniqueRecipients/> still replaces any earlier array with an empty
							// one rather than null. Strings are kept in document order and
							// duplicates are not removed.
							XmlReader recipientsReader=reader.ReadSubtree();
							List<string> recipients=new List<string>();
							while(JE(recipientsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(recipientsReader.LocalName) {
										case "String":
											recipientsReader.Read();
											string recipient=recipientsReader.Value;
											recipients.Add(recipient);
											break;
									}
								}
								AE(recipientsReader);
							}
							// Only children named "String" are collected; any other child in the
							// list is passed over without being added.
							target.O = recipients.ToArray();
							break;
						case "GlobalUniqueRecipients":
							XmlReader globalRecipientsReader=reader.ReadSubtree();
							List<string> globalRecipients=new List<string>();
							while(JE(globalRecipientsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalRecipientsReader.LocalName) {
										case "String":
											globalRecipientsReader.Read();
											string globalRecipient=globalRecipientsReader.Value;
											globalRecipients.Add(globalRecipient);
											break;
									}
								}
								AE(globalRecipientsReader);
							}
							target.A = globalRecipients.ToArray();
							break;
						case "UniqueUnreadSenders":
							XmlReader unreadSendersReader=reader.ReadSubtree();
							List<string> unreadSenders=new List<string>();
							while(JE(unreadSendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(unreadSendersReader.LocalName) {
										case "String":
											unreadSendersReader.Read();
											string unreadSender=unreadSendersReader.Value;
											unreadSenders.Add(unreadSender);
											break;
									}
								}
								AE(unreadSendersReader);
							}
							target.T = unreadSenders.ToArray();
							break;
						case "GlobalUniqueUnreadSenders":
							XmlReader globalUnreadSendersReader=reader.ReadSubtree();
							List<string> globalUnreadSenders=new List<string>();
							while(JE(globalUnreadSendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalUnreadSendersReader.LocalName) {
										case "String":
											globalUnreadSendersReader.Read();
											string globalUnreadSender=globalUnreadSendersReader.Value;
											globalUnreadSenders.Add(globalUnreadSender);
											break;
									}
								}
								AE(globalUnreadSendersReader);
							}
							target.J = globalUnreadSenders.ToArray();
							break;
						case "UniqueSenders":
							XmlReader sendersReader=reader.ReadSubtree();
							List<string> senders=new List<string>();
							while(JE(sendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(sendersReader.LocalName) {
										case "String":
											sendersReader.Read();
											string sender=sendersReader.Value;
											senders.Add(sender);
											break;
									}
								}
								AE(sendersReader);
							}
							target.R = senders.ToArray();
							break;
						case "GlobalUniqueSenders":
							XmlReader globalSendersReader=reader.ReadSubtree();
							List<string> globalSenders=new List<string>();
							while(JE(globalSendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalSendersReader.LocalName) {
										case "String":
											globalSendersReader.Read();
											string globalSender=globalSendersReader.Value;
											globalSenders.Add(globalSender);
											break;
									}
								}
								AE(globalSendersReader);
							}
							target.Q = globalSenders.ToArray();
							break;
						case "LastDeliveryTime":
							// The timestamp is parsed with Convert.ToDateTime, which uses the
							// current culture and throws FormatException on text it cannot read.
							// When it throws, the paired flag below stays false and the rest of
							// the response is not read.
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string lastDelivery=reader.Value;
							target.U = Convert.ToDateTime(lastDelivery);
							// Set only after the conversion succeeds, so this flag tells a real
							// delivery time apart from the default DateTime.
							target.L = true;
							break;
						case "GlobalLastDeliveryTime":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalLastDelivery=reader.Value;
							target.N = Convert.ToDateTime(globalLastDelivery);
							target.V = true;
							break;
						case "Categories":
							XmlReader categoriesReader=reader.ReadSubtree();
							List<string> categories=new List<string>();
							while(JE(categoriesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(categoriesReader.LocalName) {
										case "String":
											categoriesReader.Read();
											string category=categoriesReader.Value;
											categories.Add(category);
											break;
									}
								}
								AE(categoriesReader);
							}
							target.Z = categories.ToArray();
							break;
						case "GlobalCategories":
							XmlReader globalCategoriesReader=reader.ReadSubtree();
							List<string> globalCategories=new List<string>();
							while(JE(globalCategoriesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalCategoriesReader.LocalName) {
										case "String":
											globalCategoriesReader.Read();
											string globalCategory=globalCategoriesReader.Value;
											globalCategories.Add(globalCategory);
											break;
									}
								}
								AE(globalCategoriesReader);
							}
							target.I = globalCategories.ToArray();
							break;
						case "FlagStatus":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string flagStatus=reader.Value;
							// The flag status value is set only when the element has text; the
							// flag on the next line records that it was present.
							target.B = BSC.D(flagStatus);
							target.M = true;
							break;
						case "GlobalFlagStatus":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalFlagStatus=reader.Value;
							target.DC = BSC.D(globalFlagStatus);
							target.WC = true;
							break;
						case "HasAttachments":
							// Convert.ToBoolean accepts "true" and "false" in any letter case and
							// throws FormatException for anything else, including "1" and "0".
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string hasAttachments=reader.Value;
							target.YC = Convert.ToBoolean(hasAttachments);
							target.OC = true;
							break;
						case "GlobalHasAttachments":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalHasAttachments=reader.Value;
							target.AC = Convert.ToBoolean(globalHasAttachments);
							target.TC = true;
							break;
						case "MessageCount":
							// Convert.ToInt32 uses the current culture and throws
							// OverflowException above 2147483647, so a count of "2147483648" ends
							// the parse. An element written as <MessageCount></MessageCount> is
							// not caught by IsEmptyElement: Read lands on the end tag, Value is
							// "", and the conversion throws FormatException.
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string messageCount=reader.Value;
							target.JC = Convert.ToInt32(messageCount);
							target.RC = true;
							break;
						case "GlobalMessageCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalMessageCount=reader.Value;
							target.QC = Convert.ToInt32(globalMessageCount);
							target.KC = true;
							break;
						case "UnreadCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string unreadCount=reader.Value;
							target.UC = Convert.ToInt32(unreadCount);
							target.GC = true;
							break;
						case "GlobalUnreadCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalUnreadCount=reader.Value;
							target.LC = Convert.ToInt32(globalUnreadCount);
							target.NC = true;
							break;
						case "Size":
							// Size is held as a 32-bit int, so the largest size that can be read
							// is 2147483647 bytes, about 2 GiB.
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string size=reader.Value;
							target.EC = Convert.ToInt32(size);
							target.SC = true;
							break;
						case "GlobalSize":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalSize=reader.Value;
							target.VC = Convert.ToInt32(globalSize);
							target.ZC = true;
							break;
						// Unlike the other string lists, this one collects children named
						// "ItemClass" rather than "String".
						case "ItemClasses":
							XmlReader itemClassesReader=reader.ReadSubtree();
							List<string> itemClasses=new List<string>();
							while(JE(itemClassesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(itemClassesReader.LocalName) {
										case "ItemClass":
											itemClassesReader.Read();
											string itemClass=itemClassesReader.Value;
											itemClasses.Add(itemClass);
											break;
									}
								}
								AE(itemClassesReader);
							}
							target.HC = itemClasses.ToArray();
							break;
						case "GlobalItemClasses":
							XmlReader globalItemClassesReader=reader.ReadSubtree();
							List<string> globalItemClasses=new List<string>();
							while(JE(globalItemClassesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalItemClassesReader.LocalName) {
										case "ItemClass":
											globalItemClassesReader.Read();
											string globalItemClass=globalItemClassesReader.Value;
											globalItemClasses.Add(globalItemClass);
											break;
									}
								}
								AE(globalItemClassesReader);
							}
							target.PC = globalItemClasses.ToArray();
							break;
						case "Importance":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string importance=reader.Value;
							target.IC = ISC.D(importance);
							target.BC = true;
							break;
						case "GlobalImportance":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalImportance=reader.Value;
							target.FC = ISC.D(globalImportance);
							target.XC = true;
							break;
						// The list can mix four kinds of identifier. Each is read by its own
						// parser and cast to XXW, so every parser used here must return something
						// assignable to XXW or the cast throws InvalidCastException.
						case "ItemIds":
							XmlReader itemIdsReader=reader.ReadSubtree();
							List<XXW> itemIds=new List<XXW>();
							while(JE(itemIdsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(itemIdsReader.LocalName) {
										case "RecurringMasterItemId":
											recurringMasterParser = RS.UE("RecurringMasterItemId");
											// The parser reads a subtree of the list reader, so it
											// cannot move past the end of this item id element.
											itemIds.Add((XXW)recurringMasterParser.WE(itemIdsReader.ReadSubtree()));
											TE(reader,"RecurringMasterItemId");
											break;
										case "RecurringMasterItemIdRanges":
											recurringRangesParser = LS.UE("RecurringMasterItemIdRanges");
											itemIds.Add((XXW)recurringRangesParser.WE(itemIdsReader.ReadSubtree()));
											TE(reader,"RecurringMasterItemIdRanges");
											break;
										case "ItemId":
											itemIdParser = JS.UE("ItemId");
											itemIds.Add((XXW)itemIdParser.WE(itemIdsReader.ReadSubtree()));
											TE(reader,"ItemId");
											break;
										case "OccurrenceItemId":
											occurrenceParser = QS.UE("OccurrenceItemId");
											itemIds.Add((XXW)occurrenceParser.WE(itemIdsReader.ReadSubtree()));
											TE(reader,"OccurrenceItemId");
											break;
									}
								}
								AE(itemIdsReader);
							}
							target.MC = itemIds.ToArray();
							break;
						// Same four kinds of identifier as ItemIds, only listed in a different
						// order; the order of the cases has no effect on the result.
						case "GlobalItemIds":
							XmlReader globalItemIdsReader=reader.ReadSubtree();
							List<XXW> globalItemIds=new List<XXW>();
							while(JE(globalItemIdsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalItemIdsReader.LocalName) {
										case "RecurringMasterItemIdRanges":
											recurringRangesParser = LS.UE("RecurringMasterItemIdRanges");
											globalItemIds.Add((XXW)recurringRangesParser.WE(globalItemIdsReader.ReadSubtree()));
											TE(reader,"RecurringMasterItemIdRanges");
											break;
										case "ItemId":
											itemIdParser = JS.UE("ItemId");
											globalItemIds.Add((XXW)itemIdParser.WE(globalItemIdsReader.ReadSubtree()));
											TE(reader,"ItemId");
											break;
										case "OccurrenceItemId":
											occurrenceParser = QS.UE("OccurrenceItemId");
											globalItemIds.Add((XXW)occurrenceParser.WE(globalItemIdsReader.ReadSubtree()));
											TE(reader,"OccurrenceItemId");
											break;
										case "RecurringMasterItemId":
											recurringMasterParser = RS.UE("RecurringMasterItemId");
											globalItemIds.Add((XXW)recurringMasterParser.WE(globalItemIdsReader.ReadSubtree()));
											TE(reader,"RecurringMasterItemId");
											break;
									}
								}
								AE(globalItemIdsReader);
							}
							target.DW = globalItemIds.ToArray();
							break;
						case "LastModifiedTime":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string lastModified=reader.Value;
							target.CW = Convert.ToDateTime(lastModified);
							target.WW = true;
							break;
						case "InstanceKey":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string instanceKey=reader.Value;
							// Convert.FromBase64String throws FormatException on text that is not
							// valid base64. Unlike most scalar members here, InstanceKey has no
							// "was set" flag, so only a null value shows that it was absent.
							target.YW = Convert.FromBase64String(instanceKey);
							break;
						case "Preview":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string preview=reader.Value;
							// The preview is the text of the first node inside the element, taken
							// as it is, with no trimming.
							target.OW = preview;
							break;
						case "NextPredictedAction":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string nextAction=reader.Value;
							// NextPredictedAction and GroupingAction are both converted by XSC.D,
							// so they share one set of allowed values.
							target.AW = XSC.D(nextAction);
							target.TW = true;
							break;
						case "GroupingAction":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string groupingAction=reader.Value;
							target.JW = XSC.D(groupingAction);
							target.RW = true;
							break;
						case "MailboxScope":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string mailboxScope=reader.Value;
							target.QW = OVC.D(mailboxScope);
							target.KW = true;
							break;
						case "IconIndex":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string iconIndex=reader.Value;
							target.UW = DVC.D(iconIndex);
							target.GW = true;
							break;
						case "GlobalIconIndex":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalIconIndex=reader.Value;
							target.LW = DVC.D(globalIconIndex);
							target.NW = true;
							break;
						// Draft ids accept the same four identifier kinds as ItemIds and are
						// stored in their own member.
						case "DraftItemIds":
							XmlReader draftIdsReader=reader.ReadSubtree();
							List<XXW> draftIds=new List<XXW>();
							while(JE(draftIdsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(draftIdsReader.LocalName) {
										case "RecurringMasterItemIdRanges":
											recurringRangesParser = LS.UE("RecurringMasterItemIdRanges");
											draftIds.Add((XXW)recurringRangesParser.WE(draftIdsReader.ReadSubtree()));
											TE(reader,"RecurringMasterItemIdRanges");
											break;
										case "OccurrenceItemId":
											occurrenceParser = QS.UE("OccurrenceItemId");
											draftIds.Add((XXW)occurrenceParser.WE(draftIdsReader.ReadSubtree()));
											TE(reader,"OccurrenceItemId");
											break;
										case "ItemId":
											itemIdParser = JS.UE("ItemId");
											draftIds.Add((XXW)itemIdParser.WE(draftIdsReader.ReadSubtree()));
											TE(reader,"ItemId");
											break;
										case "RecurringMasterItemId":
											recurringMasterParser = RS.UE("RecurringMasterItemId");
											draftIds.Add((XXW)recurringMasterParser.WE(draftIdsReader.ReadSubtree()));
											TE(reader,"RecurringMasterItemId");
											break;
									}
								}
								AE(draftIdsReader);
							}
							target.EW = draftIds.ToArray();
							break;
						case "HasIrm":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string hasIrm=reader.Value;
							target.SW = Convert.ToBoolean(hasIrm);
							target.VW = true;
							break;
						case "GlobalHasIrm":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalHasIrm=reader.Value;
							target.ZW = Convert.ToBoolean(globalHasIrm);
							target.HW = true;
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	/// <summary>
	/// Reads RootItemId itself and hands every other element to the shared base parser, which is
	/// why the target is passed as HXW.
	/// </summary>
	internal class KOC:BE<MGY> {
		CS baseParser;
		KS rootItemIdParser;

		/// <summary>
		/// The base parser is looked up with a null name and created once in the constructor, then
		/// reused for every call to WE.
		/// </summary>
		public KOC(string name):base(name) {baseParser = CS.UE(null);}

		public static KOC UE(string name)
		{
			KOC instance=ZE.R<KOC>(name);
			if(instance==null){
				instance=new KOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,MGY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "RootItemId":
							rootItemIdParser = KS.UE("RootItemId");
							target.XO = rootItemIdParser.WE(reader.ReadSubtree());
							TE(reader,"RootItemId");
							break;
						default:
							// Elements this class does not know are read by the base parser
							// against the same target, so base fields are filled from the same
							// pass over the XML.
							baseParser.WE(reader,(HXW)target);
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	internal class UOC:BE<DLY> {
		CS baseParser;
		TP fileAttachmentParser;
		RP itemAttachmentParser;

		public UOC(string name):base(name) {baseParser = CS.UE(null);}

		public static UOC UE(string name)
		{
			UOC instance=ZE.R<UOC>(name);
			if(instance==null){
				instance=new UOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,DLY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						// Only FileAttachment and ItemAttachment children are collected. Any other
						// child is skipped, so the array can be shorter than the number of
						// children in the XML.
						case "Attachments":
							XmlReader attachmentsReader=reader.ReadSubtree();
							List<HWY> attachments=new List<HWY>();
							while(JE(attachmentsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(attachmentsReader.LocalName) {
										case "FileAttachment":
											fileAttachmentParser = TP.UE("FileAttachment");
											attachments.Add((HWY)fileAttachmentParser.WE(attachmentsReader.ReadSubtree()));
											TE(reader,"FileAttachment");
											break;
										case "ItemAttachment":
											itemAttachmentParser = RP.UE("ItemAttachment");
											attachments.Add((HWY)itemAttachmentParser.WE(attachmentsReader.ReadSubtree()));
											TE(reader,"ItemAttachment");
											break;
									}
								}
								AE(attachmentsReader);
							}
							// An <Attachments/> with no children still yields an empty array, not
							// null.
							target.MO = attachments.ToArray();
							break;
						default:
							baseParser.WE(reader,(HXW)target);
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	internal class GOC:BE<CLY> {
		CS baseParser;
		WOC itemsParser;

		public GOC(string name):base(name) {baseParser = CS.UE(null);}

		public static GOC UE(string name)
		{
			GOC instance=ZE.R<GOC>(name);
			if(instance==null){
				instance=new GOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,CLY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						// The item list is read by a parser of its own with its own subtree, and
						// the result replaces the member as a whole.
						case "Items":
							itemsParser = WOC.UE("Items");
							target.DA = itemsParser.WE(reader.ReadSubtree());
							TE(reader,"Items");
							break;
						default:
							baseParser.WE(reader,(HXW)target);
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	/// <summary>
	/// Delegates unknown elements to GOC rather than to the plain base parser, so Items is handled
	/// as well as Attachments and ConflictResults. GOC in turn passes the rest to CS.
	/// </summary>
	internal class LOC:BE<WLY> {
		GOC baseParser;
		RP itemAttachmentParser;
		TP fileAttachmentParser;
		NOC conflictResultsParser;

		/// <summary>
		/// GOC is fetched by a null name, the same key GOC itself uses for its base parser, so all
		/// these wrappers share one registered GOC.
		/// </summary>
		public LOC(string name):base(name) {baseParser = GOC.UE(null);}

		public static LOC UE(string name)
		{
			LOC instance=ZE.R<LOC>(name);
			if(instance==null){
				instance=new LOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,WLY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "Attachments":
							XmlReader attachmentsReader=reader.ReadSubtree();
							List<HWY> attachments=new List<HWY>();
							while(JE(attachmentsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(attachmentsReader.LocalName) {
										case "ItemAttachment":
											itemAttachmentParser = RP.UE("ItemAttachment");
											attachments.Add((HWY)itemAttachmentParser.WE(attachmentsReader.ReadSubtree()));
											TE(reader,"ItemAttachment");
											break;
										case "FileAttachment":
											fileAttachmentParser = TP.UE("FileAttachment");
											attachments.Add((HWY)fileAttachmentParser.WE(attachmentsReader.ReadSubtree()));
											TE(reader,"FileAttachment");
											break;
									}
								}
								AE(attachmentsReader);
							}
							target.MO = attachments.ToArray();
							break;
						case "ConflictResults":
							conflictResultsParser = NOC.UE("ConflictResults");
							target.WA = conflictResultsParser.WE(reader.ReadSubtree());
							TE(reader,"ConflictResults");
							break;
						default:
							// The cast to CLY is needed for the target to reach GOC, so the target
							// type must derive from CLY.
							baseParser.WE(reader,(CLY)target);
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	/// <summary>
	/// Reads only Count; any other child of ConflictResults is ignored.
	/// </summary>
	internal class NOC:BE<YLY> {

		public NOC(string name):base(name) {}

		public static NOC UE(string name)
		{
			NOC instance=ZE.R<NOC>(name);
			if(instance==null){
				instance=new NOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,YLY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "Count":
							// When Count is empty, the value on the target is left as it was, and
							// unlike the conversation members there is no flag that records
							// whether Count was present.
							if(!reader.IsEmptyElement) {
								reader.Read();
								string count=reader.Value;
								target.D = Convert.ToInt32(count);
							}
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	/// <summary>
	/// Same layout as LOC without the attachment list: ConflictResults is read here and everything
	/// else goes to GOC.
	/// </summary>
	internal class EOC:BE<OLY> {
		GOC baseParser;
		NOC conflictResultsParser;

		public EOC(string name):base(name) {baseParser = GOC.UE(null);}

		public static EOC UE(string name)
		{
			EOC instance=ZE.R<EOC>(name);
			if(instance==null){
				instance=new EOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,OLY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "ConflictResults":
							conflictResultsParser = NOC.UE("ConflictResults");
							target.WA = conflictResultsParser.WE(reader.ReadSubtree());
							TE(reader,"ConflictResults");
							break;
						default:
							baseParser.WE(reader,(CLY)target);
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}

	/// <summary>
	/// Reads RootFolder with its own parser and gives every other element to the shared base
	/// parser.
	/// </summary>
	internal class SOC:BE<ALY> {
		CS baseParser;
		VOC rootFolderParser;

		public SOC(string name):base(name) {baseParser = CS.UE(null);}

		public static SOC UE(string name)
		{
			SOC instance=ZE.R<SOC>(name);
			if(instance==null){
				instance=new SOC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader,ALY target) {
			if(OE(reader)) AE(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "RootFolder":
							rootFolderParser = VOC.UE("RootFolder");
							target.RO = rootFolderParser.WE(reader.ReadSubtree());
							TE(reader,"RootFolder");
							break;
						default:
							baseParser.WE(reader,(HXW)target);
							break;
					}
				}
				if(YE) {AE(reader);}
			} while(RE(reader));
		}
	}
}
