namespace Rebex.Exchange{using System;
using System.Xml;
using System.Collections.Generic;

	/// <summary>
	/// Reads the properties common to every item. Each known child element fills one field on the
	/// target, and those with a value type also set a paired "was set" flag. Unknown elements fall
	/// through the switch unchanged.
	/// </summary>
	internal class ItemReader :XmlObjectReader<Item>{
#pragma warning disable 1591
		MimeContentReader mimeContentReader;
		ItemIdReader itemIdReader;
		FolderIdReader parentFolderIdReader;
		BodyReader bodyReader;
		ItemAttachmentReader itemAttachmentReader;
		FileAttachmentReader fileAttachmentReader;
		InternetMessageHeaderReader internetMessageHeaderReader;
		RemoveItemReader removeItemReader;
		CancelCalendarItemReader cancelCalendarItemReader;
		TentativelyAcceptItemReader tentativelyAcceptItemReader;
		ForwardItemReader forwardItemReader;
		AcceptSharingInvitationReader acceptSharingInvitationReader;
		SuppressReadReceiptReader suppressReadReceiptReader;
		AcceptItemReader acceptItemReader;
		AddItemToMyCalendarReader addItemToMyCalendarReader;
		ReplyAllToItemReader replyAllToItemReader;
		PostReplyItemReader postReplyItemReader;
		DeclineItemReader declineItemReader;
		ReplyToItemReader replyToItemReader;
		ProposeNewTimeReader proposeNewTimeReader;
		ExtendedPropertyReader extendedPropertyReader;
		EffectiveRightsReader effectiveRightsReader;
		FlagReader flagReader;
		EntityExtractionResultReader entityExtractionResultReader;
		RetentionTagReader retentionTagReader;
		RightsManagementLicenseDataReader rightsManagementLicenseDataReader;
#pragma warning restore 1591
		public ItemReader(string name):base(name){
		}
		/// <summary>
		/// Instances are looked up in a registry by element name, and a new one is created and
		/// registered only when none exists. Repeated calls with the same name therefore share one
		/// reader, and its per-element fields are reassigned on each use.
		/// </summary>
		public static ItemReader GetReader(string name){
			ItemReader instance = XmlReaderCache.Find<ItemReader>(name);
			if (instance == null) {
				instance = new ItemReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		public override void Read(XmlReader reader, Item target){
			
			if (IsAtStart(reader)) {
				Advance(reader);
			}
			// The list starts from any extended properties already on the target, so a second pass
			// over the same target keeps the earlier ones and appends the new ones. When the
			// target has none yet, the list starts empty.
			List<ExtendedProperty> extendedProperties;
			if (target.ExtendedProperties == null) {
				extendedProperties = new List<ExtendedProperty>();
			}else {
				extendedProperties = new List<ExtendedProperty>(target.ExtendedProperties);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "MimeContent":
						{
							mimeContentReader = MimeContentReader.GetReader("MimeContent");
							target.MimeContent = mimeContentReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "MimeContent");
							break;
						}
						case "ItemId":
						{
							itemIdReader = ItemIdReader.GetReader("ItemId");
							target.ItemId = itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						}
						case "ParentFolderId":
						{
							this.parentFolderIdReader = FolderIdReader.GetReader("ParentFolderId");
							target.ParentFolderId = this.parentFolderIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ParentFolderId");
							break;
						}
						case "ItemClass":
						{
							// An empty element has no text node, so reading on would step past it.
							// The field and its matching "was set" flag stay untouched, so the
							// item still looks as if the property was never sent.
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ItemClass = value;
							break;
						}
						case "Subject":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.Subject = value;
							break;
						}
						case "Sensitivity":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							// The paired flag is set only after the conversion returns. If the
							// text does not convert and the call throws, the flag stays false.
							reader.Read();
							String value = reader.Value;
							target.Sensitivity = SensitivityChoicesTypeTextParser.Parse(value);
							target.SensitivitySpecified = true;
							break;
						}
						case "Body":
						{
							bodyReader = BodyReader.GetReader("Body");
							target.Body = bodyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Body");
							break;
						}
						case "Attachments":
						{
							// Each collection element builds a fresh list and replaces the whole
							// array on the target. A repeated element therefore overwrites the
							// earlier one rather than merging with it. An element with no children
							// yields an empty array, not null.
							XmlReader attachmentsReader = reader.ReadSubtree();
							List<EwsAttachment> attachments = new List<EwsAttachment>();
						{
							// Children are added in document order, and names not listed in the
							// switch are skipped without error.
							while (HasSubtreeNodes(attachmentsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = attachmentsReader.LocalName;
									switch (childName) {
										case "ItemAttachment":
										{
											itemAttachmentReader = ItemAttachmentReader.GetReader("ItemAttachment");
											// Both attachment kinds go into one array, cast to the
											// shared element type, so their relative order in the
											// document is preserved.
											attachments.Add(itemAttachmentReader.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader, "ItemAttachment");
											break;
										}
										case "FileAttachment":
										{
											fileAttachmentReader = FileAttachmentReader.GetReader("FileAttachment");
											attachments.Add(fileAttachmentReader.Read(attachmentsReader.ReadSubtree()));
											SkipToEndElement(reader, "FileAttachment");
											break;
										}
									}
								}
								Advance(attachmentsReader);
							}
						}
							target.Attachments = attachments.ToArray();
							break;
						}
						case "DateTimeReceived":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							// Convert.ToDateTime parses with the current culture's rules. The ISO
							// 8601 text the service sends, for example "2020-01-02T03:04:05Z",
							// parses under any culture, but text that does not parse throws
							// FormatException before the flag is set.
							target.DateTimeReceived = Convert.ToDateTime(value);
							target.DateTimeReceivedSpecified = true;
							break;
						}
						case "Size":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							// Convert.ToInt32 throws FormatException for non-numeric text and
							// OverflowException for values above 2147483647. Either way the flag
							// stays false.
							target.Size = Convert.ToInt32(value);
							target.SizeSpecified = true;
							break;
						}
						case "Categories":
						{
							XmlReader categoriesReader = reader.ReadSubtree();
							List<string> categories = new List<string>();
						{
							while (HasSubtreeNodes(categoriesReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = categoriesReader.LocalName;
									switch (childName) {
										// Each String child contributes its text node. Categories
										// keep document order and duplicates are not removed.
										case "String":
										{
											categoriesReader.Read();
											String value = categoriesReader.Value;
											categories.Add(value);
											break;
										}
									}
								}
								Advance(categoriesReader);
							}
						}
							target.Categories = categories.ToArray();
							break;
						}
						case "Importance":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.Importance = ImportanceChoicesTypeTextParser.Parse(value);
							target.ImportanceSpecified = true;
							break;
						}
						case "InReplyTo":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.InReplyTo = value;
							break;
						}
						case "IsSubmitted":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							// Convert.ToBoolean accepts only "true" or "false", ignoring case and
							// surrounding white space. The XML forms "1" and "0" throw
							// FormatException. The same holds for every boolean element below.
							target.IsSubmitted = Convert.ToBoolean(value);
							target.IsSubmittedSpecified = true;
							break;
						}
						case "IsDraft":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsDraft = Convert.ToBoolean(value);
							target.IsDraftSpecified = true;
							break;
						}
						case "IsFromMe":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsFromMe = Convert.ToBoolean(value);
							target.IsFromMeSpecified = true;
							break;
						}
						case "IsResend":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsResend = Convert.ToBoolean(value);
							target.IsResendSpecified = true;
							break;
						}
						case "IsUnmodified":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsUnmodified = Convert.ToBoolean(value);
							target.IsUnmodifiedSpecified = true;
							break;
						}
						case "InternetMessageHeaders":
						{
							XmlReader headersReader = reader.ReadSubtree();
							List<InternetMessageHeader> headers = new List<InternetMessageHeader>();
						{
							while (HasSubtreeNodes(headersReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = headersReader.LocalName;
									switch (childName) {
										case "InternetMessageHeader":
										{
											internetMessageHeaderReader = InternetMessageHeaderReader.GetReader("InternetMessageHeader");
											headers.Add(internetMessageHeaderReader.Read(headersReader.ReadSubtree()));
											SkipToEndElement(reader, "InternetMessageHeader");
											break;
										}
									}
								}
								Advance(headersReader);
							}
						}
							target.InternetMessageHeaders = headers.ToArray();
							break;
						}
						case "DateTimeSent":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DateTimeSent = Convert.ToDateTime(value);
							target.DateTimeSentSpecified = true;
							break;
						}
						case "DateTimeCreated":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DateTimeCreated = Convert.ToDateTime(value);
							target.DateTimeCreatedSpecified = true;
							break;
						}
						case "ResponseObjects":
						{
							XmlReader responseObjectsReader = reader.ReadSubtree();
							List<ResponseObject> responseObjects = new List<ResponseObject>();
						{
							// Response actions share one element type. Each kind has its own
							// reader, chosen by the child's name, and an unlisted kind is dropped.
							while (HasSubtreeNodes(responseObjectsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = responseObjectsReader.LocalName;
									switch (childName) {
										case "RemoveItem":
										{
											removeItemReader = RemoveItemReader.GetReader("RemoveItem");
											responseObjects.Add(removeItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "RemoveItem");
											break;
										}
										case "CancelCalendarItem":
										{
											cancelCalendarItemReader = CancelCalendarItemReader.GetReader("CancelCalendarItem");
											responseObjects.Add(cancelCalendarItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "CancelCalendarItem");
											break;
										}
										case "TentativelyAcceptItem":
										{
											tentativelyAcceptItemReader = TentativelyAcceptItemReader.GetReader("TentativelyAcceptItem");
											responseObjects.Add(tentativelyAcceptItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "TentativelyAcceptItem");
											break;
										}
										case "ForwardItem":
										{
											forwardItemReader = ForwardItemReader.GetReader("ForwardItem");
											responseObjects.Add(forwardItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "ForwardItem");
											break;
										}
										case "AcceptSharingInvitation":
										{
											acceptSharingInvitationReader = AcceptSharingInvitationReader.GetReader("AcceptSharingInvitation");
											responseObjects.Add(acceptSharingInvitationReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "AcceptSharingInvitation");
											break;
										}
										case "SuppressReadReceipt":
										{
											suppressReadReceiptReader = SuppressReadReceiptReader.GetReader("SuppressReadReceipt");
											responseObjects.Add(suppressReadReceiptReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "SuppressReadReceipt");
											break;
										}
										case "AcceptItem":
										{
											acceptItemReader = AcceptItemReader.GetReader("AcceptItem");
											responseObjects.Add(acceptItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "AcceptItem");
											break;
										}
										case "AddItemToMyCalendar":
										{
											addItemToMyCalendarReader = AddItemToMyCalendarReader.GetReader("AddItemToMyCalendar");
											responseObjects.Add(addItemToMyCalendarReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "AddItemToMyCalendar");
											break;
										}
										case "ReplyAllToItem":
										{
											replyAllToItemReader = ReplyAllToItemReader.GetReader("ReplyAllToItem");
											responseObjects.Add(replyAllToItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "ReplyAllToItem");
											break;
										}
										case "PostReplyItem":
										{
											postReplyItemReader = PostReplyItemReader.GetReader("PostReplyItem");
											responseObjects.Add(postReplyItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "PostReplyItem");
											break;
										}
										case "DeclineItem":
										{
											declineItemReader = DeclineItemReader.GetReader("DeclineItem");
											responseObjects.Add(declineItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "DeclineItem");
											break;
										}
										case "ReplyToItem":
										{
											replyToItemReader = ReplyToItemReader.GetReader("ReplyToItem");
											responseObjects.Add(replyToItemReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "ReplyToItem");
											break;
										}
										case "ProposeNewTime":
										{
											proposeNewTimeReader = ProposeNewTimeReader.GetReader("ProposeNewTime");
											responseObjects.Add(proposeNewTimeReader.Read(responseObjectsReader.ReadSubtree()));
											SkipToEndElement(reader, "ProposeNewTime");
											break;
										}
									}
								}
								Advance(responseObjectsReader);
							}
						}
							target.ResponseObjects = responseObjects.ToArray();
							break;
						}
						case "ReminderDueBy":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ReminderDueBy = Convert.ToDateTime(value);
							target.ReminderDueBySpecified = true;
							break;
						}
						case "ReminderIsSet":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ReminderIsSet = Convert.ToBoolean(value);
							target.ReminderIsSetSpecified = true;
							break;
						}
						case "ReminderNextTime":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ReminderNextTime = Convert.ToDateTime(value);
							target.ReminderNextTimeSpecified = true;
							break;
						}
						case "ReminderMinutesBeforeStart":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							// This value is kept as raw text and has no "was set" flag, so a null
							// string is the only sign that it was absent.
							target.ReminderMinutesBeforeStart = value;
							break;
						}
						case "DisplayCc":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DisplayCc = value;
							break;
						}
						case "DisplayTo":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DisplayTo = value;
							break;
						}
						case "HasAttachments":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.HasAttachments = Convert.ToBoolean(value);
							target.HasAttachmentsSpecified = true;
							break;
						}
						case "ExtendedProperty":
						{
							extendedPropertyReader = ExtendedPropertyReader.GetReader("ExtendedProperty");
							extendedProperties.Add(extendedPropertyReader.Read(reader.ReadSubtree()));
							SkipToEndElement(reader, "ExtendedProperty");
							break;
						}
						case "Culture":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.Culture = value;
							break;
						}
						case "EffectiveRights":
						{
							effectiveRightsReader = EffectiveRightsReader.GetReader("EffectiveRights");
							target.EffectiveRights = effectiveRightsReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "EffectiveRights");
							break;
						}
						case "LastModifiedName":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.LastModifiedName = value;
							break;
						}
						case "LastModifiedTime":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.LastModifiedTime = Convert.ToDateTime(value);
							target.LastModifiedTimeSpecified = true;
							break;
						}
						case "IsAssociated":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsAssociated = Convert.ToBoolean(value);
							target.IsAssociatedSpecified = true;
							break;
						}
						case "WebClientReadFormQueryString":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.WebClientReadFormQueryString = value;
							break;
						}
						case "WebClientEditFormQueryString":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.WebClientEditFormQueryString = value;
							break;
						}
						case "ConversationId":
						{
							// The reader used for item ids is reused here under a different
							// element name, so the conversation id is parsed the same way as an
							// item id.
							itemIdReader = ItemIdReader.GetReader("ConversationId");
							target.ConversationId = itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ConversationId");
							break;
						}
						case "UniqueBody":
						{
							// UniqueBody, NormalizedBody and TextBody are read with the same body
							// reader as Body, and each is stored in its own field.
							bodyReader = BodyReader.GetReader("UniqueBody");
							target.UniqueBody = bodyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "UniqueBody");
							break;
						}
						case "Flag":
						{
							flagReader = FlagReader.GetReader("Flag");
							target.Flag = flagReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Flag");
							break;
						}
						case "StoreEntryId":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							// Convert.FromBase64String turns, for example, "AQID" into the three
							// bytes 1, 2, 3. Text whose length or characters are not valid base64
							// throws FormatException, and the previous value is kept.
							target.StoreEntryId = Convert.FromBase64String(value);
							break;
						}
						case "InstanceKey":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.InstanceKey = Convert.FromBase64String(value);
							break;
						}
						case "NormalizedBody":
						{
							bodyReader = BodyReader.GetReader("NormalizedBody");
							target.NormalizedBody = bodyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NormalizedBody");
							break;
						}
						case "EntityExtractionResult":
						{
							entityExtractionResultReader = EntityExtractionResultReader.GetReader("EntityExtractionResult");
							target.EntityExtractionResult = entityExtractionResultReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "EntityExtractionResult");
							break;
						}
						case "PolicyTag":
						{
							// PolicyTag and ArchiveTag share one reader type and differ only by
							// element name and target field.
							retentionTagReader = RetentionTagReader.GetReader("PolicyTag");
							target.PolicyTag = retentionTagReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "PolicyTag");
							break;
						}
						case "ArchiveTag":
						{
							retentionTagReader = RetentionTagReader.GetReader("ArchiveTag");
							target.ArchiveTag = retentionTagReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ArchiveTag");
							break;
						}
						case "RetentionDate":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.RetentionDate = Convert.ToDateTime(value);
							target.RetentionDateSpecified = true;
							break;
						}
						case "Preview":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.Preview = value;
							break;
						}
						case "RightsManagementLicenseData":
						{
							rightsManagementLicenseDataReader = RightsManagementLicenseDataReader.GetReader("RightsManagementLicenseData");
							target.RightsManagementLicenseData = rightsManagementLicenseDataReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "RightsManagementLicenseData");
							break;
						}
						case "NextPredictedAction":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.NextPredictedAction = PredictedMessageActionTypeTextParser.Parse(value);
							target.NextPredictedActionSpecified = true;
							break;
						}
						case "GroupingAction":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.GroupingAction = PredictedMessageActionTypeTextParser.Parse(value);
							target.GroupingActionSpecified = true;
							break;
						}
						case "PredictedActionReasons":
						{
							XmlReader reasonsReader = reader.ReadSubtree();
							List<PredictedActionReasonType> reasons = new List<PredictedActionReasonType>();
						{
							while (HasSubtreeNodes(reasonsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = reasonsReader.LocalName;
									switch (childName) {
										case "PredictedActionReason":
										{
											reasonsReader.Read();
											String value = reasonsReader.Value;
											reasons.Add(PredictedActionReasonTypeTextParser.Parse(value));
											break;
										}
									}
								}
								Advance(reasonsReader);
							}
						}
							target.PredictedActionReasons = reasons.ToArray();
							break;
						}
						case "IsClutter":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsClutter = Convert.ToBoolean(value);
							target.IsClutterSpecified = true;
							break;
						}
						case "BlockStatus":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.BlockStatus = Convert.ToBoolean(value);
							target.BlockStatusSpecified = true;
							break;
						}
						case "HasBlockedImages":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.HasBlockedImages = Convert.ToBoolean(value);
							target.HasBlockedImagesSpecified = true;
							break;
						}
						case "TextBody":
						{
							bodyReader = BodyReader.GetReader("TextBody");
							target.TextBody = bodyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "TextBody");
							break;
						}
						case "IconIndex":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IconIndex = IconIndexTypeTextParser.Parse(value);
							target.IconIndexSpecified = true;
							break;
						}
					}
				}
				
				if (NeedsAdvance) {
					Advance(reader);
				}
				
			}while(HasMoreNodes(reader));
			
			// This assignment runs after the loop, so it always replaces the array, even when no
			// ExtendedProperty element was seen. In that case the target gets a copy of its
			// previous entries, or an empty array if it had none, and never ends up null.
			target.ExtendedProperties = extendedProperties.ToArray();
		}
	}
	
	/// <summary>
	/// Reads message-specific elements and passes every other element to the item reader. A message
	/// record therefore fills both the message fields and the common item fields on the same
	/// target.
	/// </summary>
	internal class MessageReader :XmlObjectReader<Message>{
#pragma warning disable 1591
		ItemReader baseReader;
		SingleRecipientReader mailboxHolderReader;
		EmailAddressTypeReader mailboxReader;
		ApprovalRequestDataReader approvalRequestDataReader;
		VotingInformationReader votingInformationReader;
		ReminderMessageDataReader reminderMessageDataReader;
#pragma warning restore 1591
		public MessageReader(string name):base(name){
			// The base reader is fetched with a null name, so all message readers share the single
			// registered item reader for that key.
			this.baseReader = ItemReader.GetReader(null);
		}
		public static MessageReader GetReader(string name){
			MessageReader instance = XmlReaderCache.Find<MessageReader>(name);
			if (instance == null) {
				instance = new MessageReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		public override void Read(XmlReader reader, Message target){
			
			if (IsAtStart(reader)) {
				Advance(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "Sender":
						{
							mailboxHolderReader = SingleRecipientReader.GetReader("Sender");
							target.Sender = mailboxHolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Sender");
							break;
						}
						case "ToRecipients":
						{
							// ToRecipients, CcRecipients, BccRecipients and ReplyTo are parsed the
							// same way. Only Mailbox children are kept, each becomes one entry in
							// the array, and the array replaces any previous one.
							XmlReader recipientsReader = reader.ReadSubtree();
							List<EwsEmailAddress> recipients = new List<EwsEmailAddress>();
						{
							while (HasSubtreeNodes(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = EmailAddressTypeReader.GetReader("Mailbox");
											recipients.Add(mailboxReader.Read(recipientsReader.ReadSubtree()));
											SkipToEndElement(reader, "Mailbox");
											break;
										}
									}
								}
								Advance(recipientsReader);
							}
						}
							target.ToRecipients = recipients.ToArray();
							break;
						}
						case "CcRecipients":
						{
							XmlReader recipientsReader = reader.ReadSubtree();
							List<EwsEmailAddress> recipients = new List<EwsEmailAddress>();
						{
							while (HasSubtreeNodes(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = EmailAddressTypeReader.GetReader("Mailbox");
											recipients.Add(mailboxReader.Read(recipientsReader.ReadSubtree()));
											SkipToEndElement(reader, "Mailbox");
											break;
										}
									}
								}
								Advance(recipientsReader);
							}
						}
							target.CcRecipients = recipients.ToArray();
							break;
						}
						case "BccRecipients":
						{
							XmlReader recipientsReader = reader.ReadSubtree();
							List<EwsEmailAddress> recipients = new List<EwsEmailAddress>();
						{
							while (HasSubtreeNodes(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = EmailAddressTypeReader.GetReader("Mailbox");
											recipients.Add(mailboxReader.Read(recipientsReader.ReadSubtree()));
											SkipToEndElement(reader, "Mailbox");
											break;
										}
									}
								}
								Advance(recipientsReader);
							}
						}
							target.BccRecipients = recipients.ToArray();
							break;
						}
						case "IsReadReceiptRequested":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsReadReceiptRequested = Convert.ToBoolean(value);
							target.IsReadReceiptRequestedSpecified = true;
							break;
						}
						case "IsDeliveryReceiptRequested":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsDeliveryReceiptRequested = Convert.ToBoolean(value);
							target.IsDeliveryReceiptRequestedSpecified = true;
							break;
						}
						case "ConversationIndex":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							// The conversation index is stored as raw bytes decoded from base64.
							// Invalid base64 throws FormatException and leaves the earlier value
							// in place.
							target.ConversationIndex = Convert.FromBase64String(value);
							break;
						}
						case "ConversationTopic":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ConversationTopic = value;
							break;
						}
						case "From":
						{
							mailboxHolderReader = SingleRecipientReader.GetReader("From");
							target.From = mailboxHolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "From");
							break;
						}
						case "InternetMessageId":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.InternetMessageId = value;
							break;
						}
						case "IsRead":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsRead = Convert.ToBoolean(value);
							target.IsReadSpecified = true;
							break;
						}
						case "IsResponseRequested":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.IsResponseRequested = Convert.ToBoolean(value);
							target.IsResponseRequestedSpecified = true;
							break;
						}
						case "References":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.References = value;
							break;
						}
						case "ReplyTo":
						{
							XmlReader recipientsReader = reader.ReadSubtree();
							List<EwsEmailAddress> recipients = new List<EwsEmailAddress>();
						{
							while (HasSubtreeNodes(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = EmailAddressTypeReader.GetReader("Mailbox");
											recipients.Add(mailboxReader.Read(recipientsReader.ReadSubtree()));
											SkipToEndElement(reader, "Mailbox");
											break;
										}
									}
								}
								Advance(recipientsReader);
							}
						}
							target.ReplyTo = recipients.ToArray();
							break;
						}
						case "ReceivedBy":
						{
							mailboxHolderReader = SingleRecipientReader.GetReader("ReceivedBy");
							target.ReceivedBy = mailboxHolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ReceivedBy");
							break;
						}
						case "ReceivedRepresenting":
						{
							mailboxHolderReader = SingleRecipientReader.GetReader("ReceivedRepresenting");
							target.ReceivedRepresenting = mailboxHolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ReceivedRepresenting");
							break;
						}
						case "ApprovalRequestData":
						{
							approvalRequestDataReader = ApprovalRequestDataReader.GetReader("ApprovalRequestData");
							target.ApprovalRequestData = approvalRequestDataReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ApprovalRequestData");
							break;
						}
						case "VotingInformation":
						{
							votingInformationReader = VotingInformationReader.GetReader("VotingInformation");
							target.VotingInformation = votingInformationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "VotingInformation");
							break;
						}
						case "ReminderMessageData":
						{
							reminderMessageDataReader = ReminderMessageDataReader.GetReader("ReminderMessageData");
							target.ReminderMessageData = reminderMessageDataReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ReminderMessageData");
							break;
						}
						// Any element not handled above goes to the item reader with the same
						// reader and target, so message elements take precedence over item
						// elements of the same name.
						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				
				if (NeedsAdvance) {
					Advance(reader);
				}
				
			}while(HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Adds the reference item id to the message fields. Everything else is handled by the message
	/// reader, and through it by the item reader.
	/// </summary>
	internal class HH :XmlObjectReader{
#pragma warning disable 1591
		MessageReader baseReader;
		ItemIdReader itemIdReader;
#pragma warning restore 1591
		public HH(string name):base(name){
			this.baseReader = MessageReader.GetReader(null);
		}
		public static HH GetReader(string name){
			HH instance = XmlReaderCache.Find<HH>(name);
			if (instance == null) {
				instance = new HH(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		/// <summary>
		/// Handles only ReferenceItemId itself and passes every other element down the chain:
		/// message reader, then item reader.
		/// </summary>
		public void Read(XmlReader reader, ResponseObjectCore target){
			
			if (IsAtStart(reader)) {
				Advance(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "ReferenceItemId":
						{
							itemIdReader = ItemIdReader.GetReader("ReferenceItemId");
							target.ReferenceItemId = itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ReferenceItemId");
							break;
						}
						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				
				if (NeedsAdvance) {
					Advance(reader);
				}
				
			}while(HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Adds the object name on top of the reference-message fields. This makes a three-level chain:
	/// this reader, then the reference reader, then the message and item readers.
	/// </summary>
	internal class PH :XmlObjectReader{
#pragma warning disable 1591
		HH baseReader;
#pragma warning restore 1591
		public PH(string name):base(name){
			this.baseReader = HH.GetReader(null);
		}
		public static PH GetReader(string name){
			PH instance = XmlReaderCache.Find<PH>(name);
			if (instance == null) {
				instance = new PH(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		public void Read(XmlReader reader, ResponseObject target){
			
			if (IsAtStart(reader)) {
				Advance(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "ObjectName":
						{
							// The loop also accepts attribute nodes. On an attribute, this call
							// returns the attribute's value as text.
							target.ObjectName = reader.ReadContentAsString();
							break;
						}
						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				
				if (NeedsAdvance) {
					Advance(reader);
				}
				
			}while(HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Handles no element of its own and forwards every element or attribute to the response-object
	/// reader. Its target type relies on being accepted by that reader's method.
	/// </summary>
	internal class WellKnownResponseObjectReader :XmlObjectReader<WellKnownResponseObject>{
#pragma warning disable 1591
		PH baseReader;
#pragma warning restore 1591
		public WellKnownResponseObjectReader(string name):base(name){
			this.baseReader = PH.GetReader(null);
		}
		public static WellKnownResponseObjectReader GetReader(string name){
			WellKnownResponseObjectReader instance = XmlReaderCache.Find<WellKnownResponseObjectReader>(name);
			if (instance == null) {
				instance = new WellKnownResponseObjectReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		public override void Read(XmlReader reader, WellKnownResponseObject target){
			
			if (IsAtStart(reader)) {
				Advance(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					// The name is read but not used, since every node goes to the base reader
					// regardless of its name.
					_ = reader.LocalName;
					baseReader.Read(reader, target);
				}
				
				if (NeedsAdvance) {
					Advance(reader);
				}
				
			}while(HasMoreNodes(reader));
		}
	}
	
}
