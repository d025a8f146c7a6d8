/*
 * Fills conversation-summary and response-message objects from XML, one reader class per target
 * type, each writing into a target the caller supplies. Every class pairs a static GetReader with
 * a Read loop that switches on each element's local name. GetReader returns the instance
 * XmlReaderCache finds for a name, or creates and registers one. A child object goes to another
 * cached reader through a ReadSubtree view, and SkipToEndElement is then called on the outer
 * reader. Response-message readers handle their own elements and hand any other one, with the same
 * reader and target, to a base reader fetched under a null name in their constructor.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	using System.Collections.Generic;
	/// <summary>
	/// Fills a ConversationSummary from the children of one element. Scalar values are taken from
	/// the text node after the start tag and converted with Convert or a TextParser, and most are
	/// paired with a Specified flag. Lists are gathered from a subtree into a List and stored as an
	/// array. Identifier lists can mix several kinds of id, each built by its own reader.
	/// </summary>
	internal class ConversationSummaryReader:XmlObjectReader<ConversationSummary> {
		/// <summary>
		/// Holds whichever ItemIdReader was fetched last, under ConversationId or ItemId. It is
		/// reassigned from GetReader right before each use, so nothing depends on what it held
		/// before.
		/// </summary>
		ItemIdReader itemIdParser;
		/// <summary>
		/// Like itemIdParser, these are set from GetReader just before each use inside the id-list
		/// cases and stay on the instance between calls.
		/// </summary>
		RecurringMasterItemIdReader recurringMasterParser;
		RecurringMasterItemIdRangesReader recurringRangesParser;
		OccurrenceItemIdReader occurrenceParser;

		/// <summary>
		/// Only passes the name on; child readers are fetched later, inside Read, when their
		/// element is met.
		/// </summary>
		public ConversationSummaryReader(string name):base(name) {}

		/// <summary>
		/// Asks XmlReaderCache for an instance registered under this name and builds and registers
		/// a new one only when Find returns null, so later calls with the same name can get the
		/// registered instance back.
		/// </summary>
		public static ConversationSummaryReader GetReader(string name)
		{
			ConversationSummaryReader instance=XmlReaderCache.Find<ConversationSummaryReader>(name);
			if(instance==null){
				instance=new ConversationSummaryReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// If IsAtStart is true, the loop advances once first. Each pass acts only on an element or
		/// attribute node, and HasMoreNodes decides whether another pass runs. A repeated scalar
		/// element overwrites the value set by the earlier one.
		/// </summary>
		public override void Read(XmlReader reader,ConversationSummary target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					string localName;
					// Matching uses the local name only, so a namespace prefix does not change
					// which case runs. A name with no case sets nothing.
					switch(localName=reader.LocalName) {
						case "ConversationId":
							// This reader is requested under the name ConversationId, a different
							// cache name from the ItemId entry used in the id lists, though both
							// are ItemIdReader instances.
							itemIdParser = ItemIdReader.GetReader("ConversationId");
							// ReadSubtree gives a reader limited to this element and its
							// descendants, positioned before the element itself. The one-argument
							// Read returns the finished id object.
							target.ConversationId = itemIdParser.Read(reader.ReadSubtree());
							// The outer reader is then passed to SkipToEndElement with the same
							// element name before the loop's own advance runs.
							SkipToEndElement(reader,"ConversationId");
							break;
						case "ConversationTopic":
							// An empty tag leaves ConversationTopic unchanged. Calling Read on an
							// empty element would move straight to the following sibling and take
							// its value instead.
							if(reader.IsEmptyElement) {break;}
							// Read moves from the start tag to its first child, normally the text
							// node holding the topic. A start tag followed directly by its end tag
							// lands on the end tag, whose Value is an empty string. Text split by
							// a comment keeps only the part before the comment.
							reader.Read();
							string topic=reader.Value;
							target.ConversationTopic = topic;
							break;
						case "UniqueRecipients":
							// The subtree reader is walked while HasSubtreeNodes is true, with
							// Advance after each node. Each String child adds its text in document
							// order, so three String children give a three-element array, and none
							// gives an empty array rather than leaving the property unset.
							XmlReader recipientsReader=reader.ReadSubtree();
							List<string> recipients=new List<string>();
							while(HasSubtreeNodes(recipientsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(recipientsReader.LocalName) {
										case "String":
											// Read moves the subtree reader from the String start
											// tag onto its text node, and that node's Value is
											// what gets added.
											recipientsReader.Read();
											string recipient=recipientsReader.Value;
											recipients.Add(recipient);
											break;
									}
								}
								Advance(recipientsReader);
							}
							// The whole array is replaced, so if UniqueRecipients appears twice
							// only the second element's entries remain.
							target.UniqueRecipients = recipients.ToArray();
							break;
						case "GlobalUniqueRecipients":
							// Same walk as UniqueRecipients, but stored in its own Global
							// property; the two lists are never merged.
							XmlReader globalRecipientsReader=reader.ReadSubtree();
							List<string> globalRecipients=new List<string>();
							while(HasSubtreeNodes(globalRecipientsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalRecipientsReader.LocalName) {
										case "String":
											globalRecipientsReader.Read();
											string globalRecipient=globalRecipientsReader.Value;
											globalRecipients.Add(globalRecipient);
											break;
									}
								}
								Advance(globalRecipientsReader);
							}
							target.GlobalUniqueRecipients = globalRecipients.ToArray();
							break;
						case "UniqueUnreadSenders":
							// Same String-list walk, stored in UniqueUnreadSenders.
							XmlReader unreadSendersReader=reader.ReadSubtree();
							List<string> unreadSenders=new List<string>();
							while(HasSubtreeNodes(unreadSendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(unreadSendersReader.LocalName) {
										case "String":
											unreadSendersReader.Read();
											string unreadSender=unreadSendersReader.Value;
											unreadSenders.Add(unreadSender);
											break;
									}
								}
								Advance(unreadSendersReader);
							}
							target.UniqueUnreadSenders = unreadSenders.ToArray();
							break;
						case "GlobalUniqueUnreadSenders":
							// Same String-list walk, stored in GlobalUniqueUnreadSenders.
							XmlReader globalUnreadSendersReader=reader.ReadSubtree();
							List<string> globalUnreadSenders=new List<string>();
							while(HasSubtreeNodes(globalUnreadSendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalUnreadSendersReader.LocalName) {
										case "String":
											globalUnreadSendersReader.Read();
											string globalUnreadSender=globalUnreadSendersReader.Value;
											globalUnreadSenders.Add(globalUnreadSender);
											break;
									}
								}
								Advance(globalUnreadSendersReader);
							}
							target.GlobalUniqueUnreadSenders = globalUnreadSenders.ToArray();
							break;
						case "UniqueSenders":
							// Same String-list walk, stored in UniqueSenders.
							XmlReader sendersReader=reader.ReadSubtree();
							List<string> senders=new List<string>();
							while(HasSubtreeNodes(sendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(sendersReader.LocalName) {
										case "String":
											sendersReader.Read();
											string sender=sendersReader.Value;
											senders.Add(sender);
											break;
									}
								}
								Advance(sendersReader);
							}
							target.UniqueSenders = senders.ToArray();
							break;
						case "GlobalUniqueSenders":
							// Same String-list walk, stored in GlobalUniqueSenders.
							XmlReader globalSendersReader=reader.ReadSubtree();
							List<string> globalSenders=new List<string>();
							while(HasSubtreeNodes(globalSendersReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalSendersReader.LocalName) {
										case "String":
											globalSendersReader.Read();
											string globalSender=globalSendersReader.Value;
											globalSenders.Add(globalSender);
											break;
									}
								}
								Advance(globalSendersReader);
							}
							target.GlobalUniqueSenders = globalSenders.ToArray();
							break;
						case "LastDeliveryTime":
							// As with the topic, an empty tag is skipped before Read so that no
							// sibling's text is parsed as the time.
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string lastDelivery=reader.Value;
							// Convert.ToDateTime parses with the current culture's rules. A value
							// carrying a Z or an offset suffix is converted to local time, and
							// text that does not parse throws FormatException.
							target.LastDeliveryTime = Convert.ToDateTime(lastDelivery);
							// The flag is set only after the conversion succeeds. An empty
							// element, or a throw in the line above, leaves both the value and
							// LastDeliveryTimeSpecified as they were.
							target.LastDeliveryTimeSpecified = true;
							break;
						case "GlobalLastDeliveryTime":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalLastDelivery=reader.Value;
							// Same parsing and flag rule as LastDeliveryTime, written to the
							// Global pair of properties.
							target.GlobalLastDeliveryTime = Convert.ToDateTime(globalLastDelivery);
							target.GlobalLastDeliveryTimeSpecified = true;
							break;
						case "Categories":
							// Same String-list walk, stored in Categories; GlobalCategories below
							// has its own list.
							XmlReader categoriesReader=reader.ReadSubtree();
							List<string> categories=new List<string>();
							while(HasSubtreeNodes(categoriesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(categoriesReader.LocalName) {
										case "String":
											categoriesReader.Read();
											string category=categoriesReader.Value;
											categories.Add(category);
											break;
									}
								}
								Advance(categoriesReader);
							}
							target.Categories = categories.ToArray();
							break;
						case "GlobalCategories":
							XmlReader globalCategoriesReader=reader.ReadSubtree();
							List<string> globalCategories=new List<string>();
							while(HasSubtreeNodes(globalCategoriesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalCategoriesReader.LocalName) {
										case "String":
											globalCategoriesReader.Read();
											string globalCategory=globalCategoriesReader.Value;
											globalCategories.Add(globalCategory);
											break;
									}
								}
								Advance(globalCategoriesReader);
							}
							target.GlobalCategories = globalCategories.ToArray();
							break;
						case "FlagStatus":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string flagStatus=reader.Value;
							// FlagStatusTypeTextParser.Parse runs before the flag is set, so if
							// Parse throws, FlagStatusSpecified stays false.
							target.FlagStatus = FlagStatusTypeTextParser.Parse(flagStatus);
							target.FlagStatusSpecified = true;
							break;
						case "GlobalFlagStatus":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalFlagStatus=reader.Value;
							target.GlobalFlagStatus = FlagStatusTypeTextParser.Parse(globalFlagStatus);
							target.GlobalFlagStatusSpecified = true;
							break;
						case "HasAttachments":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string hasAttachments=reader.Value;
							// Convert.ToBoolean accepts only true or false, in any letter case and
							// with surrounding white space; text such as 1 or 0 throws
							// FormatException.
							target.HasAttachments = Convert.ToBoolean(hasAttachments);
							target.HasAttachmentsSpecified = true;
							break;
						case "GlobalHasAttachments":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalHasAttachments=reader.Value;
							target.GlobalHasAttachments = Convert.ToBoolean(globalHasAttachments);
							target.GlobalHasAttachmentsSpecified = true;
							break;
						case "MessageCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string messageCount=reader.Value;
							// Convert.ToInt32 reads a whole decimal number. A count above
							// 2147483647 throws OverflowException, and text such as 3.0 throws
							// FormatException; either way MessageCountSpecified stays false.
							target.MessageCount = Convert.ToInt32(messageCount);
							target.MessageCountSpecified = true;
							break;
						case "GlobalMessageCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalMessageCount=reader.Value;
							target.GlobalMessageCount = Convert.ToInt32(globalMessageCount);
							target.GlobalMessageCountSpecified = true;
							break;
						case "UnreadCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string unreadCount=reader.Value;
							// Same Int32 conversion and flag rule as MessageCount.
							target.UnreadCount = Convert.ToInt32(unreadCount);
							target.UnreadCountSpecified = true;
							break;
						case "GlobalUnreadCount":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalUnreadCount=reader.Value;
							target.GlobalUnreadCount = Convert.ToInt32(globalUnreadCount);
							target.GlobalUnreadCountSpecified = true;
							break;
						case "Size":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string size=reader.Value;
							// Size is held as Int32, so a value of 3000000000 throws
							// OverflowException here and SizeSpecified is not set.
							target.Size = Convert.ToInt32(size);
							target.SizeSpecified = true;
							break;
						case "GlobalSize":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalSize=reader.Value;
							target.GlobalSize = Convert.ToInt32(globalSize);
							target.GlobalSizeSpecified = true;
							break;
						case "ItemClasses":
							// Unlike the other lists, the entries here are ItemClass children, and
							// a String child adds nothing.
							XmlReader itemClassesReader=reader.ReadSubtree();
							List<string> itemClasses=new List<string>();
							while(HasSubtreeNodes(itemClassesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(itemClassesReader.LocalName) {
										case "ItemClass":
											itemClassesReader.Read();
											string itemClass=itemClassesReader.Value;
											itemClasses.Add(itemClass);
											break;
									}
								}
								Advance(itemClassesReader);
							}
							target.ItemClasses = itemClasses.ToArray();
							break;
						case "GlobalItemClasses":
							// Same ItemClass walk, stored in GlobalItemClasses.
							XmlReader globalItemClassesReader=reader.ReadSubtree();
							List<string> globalItemClasses=new List<string>();
							while(HasSubtreeNodes(globalItemClassesReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalItemClassesReader.LocalName) {
										case "ItemClass":
											globalItemClassesReader.Read();
											string globalItemClass=globalItemClassesReader.Value;
											globalItemClasses.Add(globalItemClass);
											break;
									}
								}
								Advance(globalItemClassesReader);
							}
							target.GlobalItemClasses = globalItemClasses.ToArray();
							break;
						case "Importance":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string importance=reader.Value;
							// ImportanceChoicesTypeTextParser.Parse converts the text before
							// ImportanceSpecified is set, so a failed parse leaves the flag false.
							target.Importance = ImportanceChoicesTypeTextParser.Parse(importance);
							target.ImportanceSpecified = true;
							break;
						case "GlobalImportance":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalImportance=reader.Value;
							target.GlobalImportance = ImportanceChoicesTypeTextParser.Parse(globalImportance);
							target.GlobalImportanceSpecified = true;
							break;
						// The list can mix four kinds of identifier. Each is read by its own
						// parser and cast to BaseItemId, so every parser used here must return something
						// assignable to BaseItemId or the cast throws InvalidCastException.
						case "ItemIds":
							// Each recognised child is built by its reader from a ReadSubtree view
							// and appended in document order; a child with any other name adds
							// nothing to the array.
							XmlReader itemIdsReader=reader.ReadSubtree();
							List<BaseItemId> itemIds=new List<BaseItemId>();
							while(HasSubtreeNodes(itemIdsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(itemIdsReader.LocalName) {
										case "RecurringMasterItemId":
											// Fetched under its own element name on every
											// occurrence and kept in the field only until the next
											// fetch.
											recurringMasterParser = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
											itemIds.Add(recurringMasterParser.Read(itemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"RecurringMasterItemId");
											break;
										case "RecurringMasterItemIdRanges":
											recurringRangesParser = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
											itemIds.Add(recurringRangesParser.Read(itemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"RecurringMasterItemIdRanges");
											break;
										case "ItemId":
											itemIdParser = ItemIdReader.GetReader("ItemId");
											itemIds.Add(itemIdParser.Read(itemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"ItemId");
											break;
										case "OccurrenceItemId":
											occurrenceParser = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
											itemIds.Add(occurrenceParser.Read(itemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"OccurrenceItemId");
											break;
									}
								}
								Advance(itemIdsReader);
							}
							target.ItemIds = itemIds.ToArray();
							break;
						case "GlobalItemIds":
							// Accepts the same four id element names as ItemIds, listed in a
							// different order, which does not change matching or the order of the
							// results.
							XmlReader globalItemIdsReader=reader.ReadSubtree();
							List<BaseItemId> globalItemIds=new List<BaseItemId>();
							while(HasSubtreeNodes(globalItemIdsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(globalItemIdsReader.LocalName) {
										case "RecurringMasterItemIdRanges":
											recurringRangesParser = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
											globalItemIds.Add(recurringRangesParser.Read(globalItemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"RecurringMasterItemIdRanges");
											break;
										case "ItemId":
											itemIdParser = ItemIdReader.GetReader("ItemId");
											globalItemIds.Add(itemIdParser.Read(globalItemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"ItemId");
											break;
										case "OccurrenceItemId":
											occurrenceParser = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
											globalItemIds.Add(occurrenceParser.Read(globalItemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"OccurrenceItemId");
											break;
										case "RecurringMasterItemId":
											recurringMasterParser = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
											globalItemIds.Add(recurringMasterParser.Read(globalItemIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"RecurringMasterItemId");
											break;
									}
								}
								Advance(globalItemIdsReader);
							}
							target.GlobalItemIds = globalItemIds.ToArray();
							break;
						case "LastModifiedTime":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string lastModified=reader.Value;
							// Same conversion and flag rule as LastDeliveryTime; this reader has
							// no Global counterpart for it.
							target.LastModifiedTime = Convert.ToDateTime(lastModified);
							target.LastModifiedTimeSpecified = true;
							break;
						case "InstanceKey":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string instanceKey=reader.Value;
							// The text is decoded from Base64 into a byte array, and text that is
							// not valid Base64 throws FormatException. InstanceKey has no
							// Specified flag, so an absent or empty element leaves it as it was.
							target.InstanceKey = Convert.FromBase64String(instanceKey);
							break;
						case "Preview":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string preview=reader.Value;
							// Stored as raw text with no flag, in the same way as
							// ConversationTopic.
							target.Preview = preview;
							break;
						case "NextPredictedAction":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string nextAction=reader.Value;
							// NextPredictedAction and GroupingAction are both converted by PredictedMessageActionTypeTextParser.Parse,
							// so they share one set of allowed values.
							target.NextPredictedAction = PredictedMessageActionTypeTextParser.Parse(nextAction);
							target.NextPredictedActionSpecified = true;
							break;
						case "GroupingAction":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string groupingAction=reader.Value;
							target.GroupingAction = PredictedMessageActionTypeTextParser.Parse(groupingAction);
							target.GroupingActionSpecified = true;
							break;
						case "MailboxScope":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string mailboxScope=reader.Value;
							// MailboxScopeSpecified is set only after
							// MailboxSearchLocationTypeTextParser.Parse returns; there is no
							// Global variant.
							target.MailboxScope = MailboxSearchLocationTypeTextParser.Parse(mailboxScope);
							target.MailboxScopeSpecified = true;
							break;
						case "IconIndex":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string iconIndex=reader.Value;
							// IconIndex and GlobalIconIndex both go through
							// IconIndexTypeTextParser.Parse, each with its own Specified flag.
							target.IconIndex = IconIndexTypeTextParser.Parse(iconIndex);
							target.IconIndexSpecified = true;
							break;
						case "GlobalIconIndex":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalIconIndex=reader.Value;
							target.GlobalIconIndex = IconIndexTypeTextParser.Parse(globalIconIndex);
							target.GlobalIconIndexSpecified = true;
							break;
						case "DraftItemIds":
							// Same four id element names as ItemIds, gathered into DraftItemIds;
							// there is no Global draft list.
							XmlReader draftIdsReader=reader.ReadSubtree();
							List<BaseItemId> draftIds=new List<BaseItemId>();
							while(HasSubtreeNodes(draftIdsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(draftIdsReader.LocalName) {
										case "RecurringMasterItemIdRanges":
											recurringRangesParser = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
											draftIds.Add(recurringRangesParser.Read(draftIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"RecurringMasterItemIdRanges");
											break;
										case "OccurrenceItemId":
											occurrenceParser = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
											draftIds.Add(occurrenceParser.Read(draftIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"OccurrenceItemId");
											break;
										case "ItemId":
											itemIdParser = ItemIdReader.GetReader("ItemId");
											draftIds.Add(itemIdParser.Read(draftIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"ItemId");
											break;
										case "RecurringMasterItemId":
											recurringMasterParser = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
											draftIds.Add(recurringMasterParser.Read(draftIdsReader.ReadSubtree()));
											SkipToEndElement(reader,"RecurringMasterItemId");
											break;
									}
								}
								Advance(draftIdsReader);
							}
							target.DraftItemIds = draftIds.ToArray();
							break;
						case "HasIrm":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string hasIrm=reader.Value;
							// Same Convert.ToBoolean rule as HasAttachments: only true or false,
							// in any letter case.
							target.HasIrm = Convert.ToBoolean(hasIrm);
							target.HasIrmSpecified = true;
							break;
						case "GlobalHasIrm":
							if(reader.IsEmptyElement) {break;}
							reader.Read();
							string globalHasIrm=reader.Value;
							target.GlobalHasIrm = Convert.ToBoolean(globalHasIrm);
							target.GlobalHasIrmSpecified = true;
							break;
					}
				}
				// Advance runs at the end of a pass only while NeedsAdvance is true; after that,
				// HasMoreNodes is tested from wherever the reader now stands.
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads RootItemId itself and hands every other element to the shared base parser, which is
	/// why the target is passed as ResponseMessage.
	/// </summary>
	internal class DeleteAttachmentResponseMessageReader:XmlObjectReader<DeleteAttachmentResponseMessage> {
		/// <summary>
		/// Base reader for every element other than RootItemId. It is set once in the constructor
		/// and never replaced.
		/// </summary>
		ResponseMessageReader baseParser;
		/// <summary>
		/// Refetched from the cache each time a RootItemId element is met.
		/// </summary>
		RootItemIdReader rootItemIdParser;

		/// <summary>
		/// The base parser is looked up with a null name and created once in the constructor, then
		/// reused for every call to Read.
		/// </summary>
		public DeleteAttachmentResponseMessageReader(string name):base(name) {baseParser = ResponseMessageReader.GetReader(null);}

		/// <summary>
		/// Same find-or-create pattern as ConversationSummaryReader.GetReader. Creating a new
		/// instance also fetches the null-named ResponseMessageReader through the constructor.
		/// </summary>
		public static DeleteAttachmentResponseMessageReader GetReader(string name)
		{
			DeleteAttachmentResponseMessageReader instance=XmlReaderCache.Find<DeleteAttachmentResponseMessageReader>(name);
			if(instance==null){
				instance=new DeleteAttachmentResponseMessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// For any other element, the same XmlReader and target go to baseParser. The base reader
		/// continues from the shared reader's current position, and wherever it leaves that reader
		/// is where this loop resumes.
		/// </summary>
		public override void Read(XmlReader reader,DeleteAttachmentResponseMessage target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "RootItemId":
							rootItemIdParser = RootItemIdReader.GetReader("RootItemId");
							target.RootItemId = rootItemIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader,"RootItemId");
							break;
						default:
							// Only elements with no case above reach this point.
							baseParser.Read(reader, target);
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads the Attachments list itself and passes any other element to the ResponseMessageReader
	/// fetched under a null name, the same cache key the other ResponseMessageReader-based readers
	/// here use.
	/// </summary>
	internal class AttachmentInfoResponseMessageReader:XmlObjectReader<AttachmentInfoResponseMessage> {
		ResponseMessageReader baseParser;
		FileAttachmentReader fileAttachmentParser;
		ItemAttachmentReader itemAttachmentParser;

		/// <summary>
		/// The base reader is fetched once at construction, so building this reader may also create
		/// and register the null-named ResponseMessageReader.
		/// </summary>
		public AttachmentInfoResponseMessageReader(string name):base(name) {baseParser = ResponseMessageReader.GetReader(null);}

		public static AttachmentInfoResponseMessageReader GetReader(string name)
		{
			AttachmentInfoResponseMessageReader instance=XmlReaderCache.Find<AttachmentInfoResponseMessageReader>(name);
			if(instance==null){
				instance=new AttachmentInfoResponseMessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader,AttachmentInfoResponseMessage target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "Attachments":
							// FileAttachment and ItemAttachment children go into one EwsAttachment
							// array in document order. Other child names are ignored, and a list
							// with no matching children stores an empty array.
							XmlReader attachmentsReader=reader.ReadSubtree();
							List<EwsAttachment> attachments=new List<EwsAttachment>();
							while(HasSubtreeNodes(attachmentsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(attachmentsReader.LocalName) {
										case "FileAttachment":
											fileAttachmentParser = FileAttachmentReader.GetReader("FileAttachment");
											attachments.Add(fileAttachmentParser.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader,"FileAttachment");
											break;
										case "ItemAttachment":
											itemAttachmentParser = ItemAttachmentReader.GetReader("ItemAttachment");
											attachments.Add(itemAttachmentParser.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader,"ItemAttachment");
											break;
									}
								}
								Advance(attachmentsReader);
							}
							// The array replaces any earlier value, so a second Attachments
							// element keeps only its own entries.
							target.Attachments = attachments.ToArray();
							break;
						default:
							baseParser.Read(reader, target);
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Handles only Items and passes every other element to the null-named ResponseMessageReader.
	/// </summary>
	internal class ItemInfoResponseMessageReader:XmlObjectReader<ItemInfoResponseMessage> {
		ResponseMessageReader baseParser;
		ArrayOfRealItemsReader itemsParser;

		public ItemInfoResponseMessageReader(string name):base(name) {baseParser = ResponseMessageReader.GetReader(null);}

		public static ItemInfoResponseMessageReader GetReader(string name)
		{
			ItemInfoResponseMessageReader instance=XmlReaderCache.Find<ItemInfoResponseMessageReader>(name);
			if(instance==null){
				instance=new ItemInfoResponseMessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader,ItemInfoResponseMessage target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "Items":
							// The Items element is not walked here; the whole subtree goes to one
							// ArrayOfRealItemsReader, whose Read returns the finished value.
							itemsParser = ArrayOfRealItemsReader.GetReader("Items");
							target.Items = itemsParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader,"Items");
							break;
						default:
							baseParser.Read(reader, target);
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Delegates unknown elements to ItemInfoResponseMessageReader rather than to the plain base parser, so Items is handled
	/// as well as Attachments and ConflictResults. ItemInfoResponseMessageReader in turn passes the rest to ResponseMessageReader.
	/// </summary>
	internal class UpdateItemInRecoverableItemsResponseMessageReader:XmlObjectReader<UpdateItemInRecoverableItemsResponseMessage> {
		/// <summary>
		/// Set once in the constructor. Every element this class has no case for goes through this
		/// reader, which then applies its own Items case before forwarding further.
		/// </summary>
		ItemInfoResponseMessageReader baseParser;
		ItemAttachmentReader itemAttachmentParser;
		FileAttachmentReader fileAttachmentParser;
		ConflictResultsReader conflictResultsParser;

		/// <summary>
		/// ItemInfoResponseMessageReader is fetched by a null name, the same key ItemInfoResponseMessageReader itself uses for its base parser, so all
		/// these wrappers share one registered ItemInfoResponseMessageReader.
		/// </summary>
		public UpdateItemInRecoverableItemsResponseMessageReader(string name):base(name) {baseParser = ItemInfoResponseMessageReader.GetReader(null);}

		/// <summary>
		/// Same find-or-create pattern as the other GetReader methods here; a new instance also
		/// requests the null-named ItemInfoResponseMessageReader.
		/// </summary>
		public static UpdateItemInRecoverableItemsResponseMessageReader GetReader(string name)
		{
			UpdateItemInRecoverableItemsResponseMessageReader instance=XmlReaderCache.Find<UpdateItemInRecoverableItemsResponseMessageReader>(name);
			if(instance==null){
				instance=new UpdateItemInRecoverableItemsResponseMessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader,UpdateItemInRecoverableItemsResponseMessage target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "Attachments":
							// Same attachment walk as AttachmentInfoResponseMessageReader, with
							// the two cases in the other order, which does not change the result.
							XmlReader attachmentsReader=reader.ReadSubtree();
							List<EwsAttachment> attachments=new List<EwsAttachment>();
							while(HasSubtreeNodes(attachmentsReader)) {
								if(reader.NodeType==XmlNodeType.Element) {
									switch(attachmentsReader.LocalName) {
										case "ItemAttachment":
											itemAttachmentParser = ItemAttachmentReader.GetReader("ItemAttachment");
											attachments.Add(itemAttachmentParser.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader,"ItemAttachment");
											break;
										case "FileAttachment":
											fileAttachmentParser = FileAttachmentReader.GetReader("FileAttachment");
											attachments.Add(fileAttachmentParser.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader,"FileAttachment");
											break;
									}
								}
								Advance(attachmentsReader);
							}
							target.Attachments = attachments.ToArray();
							break;
						case "ConflictResults":
							// ConflictResults is read as one child object by a
							// ConflictResultsReader registered under the name ConflictResults.
							conflictResultsParser = ConflictResultsReader.GetReader("ConflictResults");
							target.ConflictResults = conflictResultsParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader,"ConflictResults");
							break;
						default:
							// The cast to ItemInfoResponseMessage is needed for the target to reach ItemInfoResponseMessageReader, so the target
							// type must derive from ItemInfoResponseMessage.
							baseParser.Read(reader, target);
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads only the Count element of a ConflictResults element. Every other child name is
	/// ignored, so Count is the only property this reader sets.
	/// </summary>
	internal class ConflictResultsReader:XmlObjectReader<ConflictResults> {

		public ConflictResultsReader(string name):base(name) {}

		public static ConflictResultsReader GetReader(string name)
		{
			ConflictResultsReader instance=XmlReaderCache.Find<ConflictResultsReader>(name);
			if(instance==null){
				instance=new ConflictResultsReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader,ConflictResults target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "Count":
							// The empty-element check wraps the read here instead of breaking
							// early, with the same effect: an empty Count element leaves Count
							// unchanged. Count has no Specified flag.
							if(!reader.IsEmptyElement) {
								reader.Read();
								string count=reader.Value;
								// Non-numeric text throws FormatException, and a value above
								// 2147483647 throws OverflowException.
								target.Count = Convert.ToInt32(count);
							}
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Same layout as UpdateItemInRecoverableItemsResponseMessageReader without the attachment list: ConflictResults is read here and everything
	/// else goes to ItemInfoResponseMessageReader.
	/// </summary>
	internal class UpdateItemResponseMessageReader:XmlObjectReader<UpdateItemResponseMessage> {
		/// <summary>
		/// Base reader for every element except ConflictResults. Being an
		/// ItemInfoResponseMessageReader, it also handles Items.
		/// </summary>
		ItemInfoResponseMessageReader baseParser;
		ConflictResultsReader conflictResultsParser;

		public UpdateItemResponseMessageReader(string name):base(name) {baseParser = ItemInfoResponseMessageReader.GetReader(null);}

		public static UpdateItemResponseMessageReader GetReader(string name)
		{
			UpdateItemResponseMessageReader instance=XmlReaderCache.Find<UpdateItemResponseMessageReader>(name);
			if(instance==null){
				instance=new UpdateItemResponseMessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader,UpdateItemResponseMessage target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "ConflictResults":
							// Requested under the same name as in
							// UpdateItemInRecoverableItemsResponseMessageReader, so both readers
							// ask the cache for the same entry.
							conflictResultsParser = ConflictResultsReader.GetReader("ConflictResults");
							target.ConflictResults = conflictResultsParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader,"ConflictResults");
							break;
						default:
							// The same reader and target are passed on unchanged; where the base
							// reader leaves the shared reader decides where this loop continues.
							baseParser.Read(reader, target);
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads RootFolder through RootFolderReader and forwards every other element to the null-named
	/// ResponseMessageReader.
	/// </summary>
	internal class FindFolderResponseMessageReader:XmlObjectReader<FindFolderResponseMessage> {
		ResponseMessageReader baseParser;
		RootFolderReader rootFolderParser;

		public FindFolderResponseMessageReader(string name):base(name) {baseParser = ResponseMessageReader.GetReader(null);}

		public static FindFolderResponseMessageReader GetReader(string name)
		{
			FindFolderResponseMessageReader instance=XmlReaderCache.Find<FindFolderResponseMessageReader>(name);
			if(instance==null){
				instance=new FindFolderResponseMessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader,FindFolderResponseMessage target) {
			if(IsAtStart(reader)) Advance(reader);
			do {
				if(reader.NodeType==XmlNodeType.Element || reader.NodeType==XmlNodeType.Attribute) {
					switch(reader.LocalName) {
						case "RootFolder":
							rootFolderParser = RootFolderReader.GetReader("RootFolder");
							// RootFolderReader gets a ReadSubtree view limited to the RootFolder
							// element, and the object it returns replaces any earlier RootFolder
							// value.
							target.RootFolder = rootFolderParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader,"RootFolder");
							break;
						default:
							baseParser.Read(reader, target);
							break;
					}
				}
				if(NeedsAdvance) {Advance(reader);}
			} while(HasMoreNodes(reader));
		}
	}
}
