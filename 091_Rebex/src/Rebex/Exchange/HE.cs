namespace Rebex.Exchange{using System;
using System.Xml;
using System.Collections.Generic;

	/// <summary>
	/// Reads the properties common to every item. Each known child element fills one field on the
	/// target, and those with a value type also set a paired "was set" flag. Unknown elements fall
	/// through the switch unchanged.
	/// </summary>
	internal class VH :BE<AWY>{
#pragma warning disable 1591
		YP mimeContentReader;
		JS itemIdReader;
		KZ parentFolderIdReader;
		OP bodyReader;
		RP itemAttachmentReader;
		TP fileAttachmentReader;
		TB internetMessageHeaderReader;
		IB removeItemReader;
		LB cancelCalendarItemReader;
		BB tentativelyAcceptItemReader;
		NB forwardItemReader;
		RB acceptSharingInvitationReader;
		QB suppressReadReceiptReader;
		FH acceptItemReader;
		KB addItemToMyCalendarReader;
		EB replyAllToItemReader;
		HB postReplyItemReader;
		VB declineItemReader;
		SB replyToItemReader;
		PB proposeNewTimeReader;
		BV extendedPropertyReader;
		FB effectiveRightsReader;
		XB flagReader;
		MB entityExtractionResultReader;
		KF retentionTagReader;
		UF rightsManagementLicenseDataReader;
#pragma warning restore 1591
		public VH(string name):base(name){
		}
		/// <summary>
		/// Instances are looked up in a registry by element name, and a new one is created and
		/// registered only when none exists. Repeated calls with the same name therefore share one
		/// reader, and its per-element fields are reassigned on each use.
		/// </summary>
		public static VH UE(string name){
			VH instance = ZE.R<VH>(name);
			if (instance == null) {
				instance = new VH(name);
				ZE.Q(instance);
			}
			return instance;
		}
		public override void WE(XmlReader reader, AWY target){
			
			if (OE(reader)) {
				AE(reader);
			}
			// The list starts from any extended properties already on the target, so a second pass
			// over the same target keeps the earlier ones and appends the new ones. When the
			// target has none yet, the list starts empty.
			List<UDY> extendedProperties;
			if (target.YW == null) {
				extendedProperties = new List<UDY>();
			}else {
				extendedProperties = new List<UDY>(target.YW);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "MimeContent":
						{
							mimeContentReader = YP.UE("MimeContent");
							target.D = mimeContentReader.WE(reader.ReadSubtree());
							TE(reader, "MimeContent");
							break;
						}
						case "ItemId":
						{
							itemIdReader = JS.UE("ItemId");
							target.C = itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						}
						case "ParentFolderId":
						{
							this.parentFolderIdReader = KZ.UE("ParentFolderId");
							target.O = this.parentFolderIdReader.WE(reader.ReadSubtree());
							TE(reader, "ParentFolderId");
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
							target.A = value;
							break;
						}
						case "Subject":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.T = value;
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
							target.J = MEC.D(value);
							target.R = true;
							break;
						}
						case "Body":
						{
							bodyReader = OP.UE("Body");
							target.Q = bodyReader.WE(reader.ReadSubtree());
							TE(reader, "Body");
							break;
						}
						case "Attachments":
						{
							// Each collection element builds a fresh list and replaces the whole
							// array on the target. A repeated element therefore overwrites the
							// earlier one rather than merging with it. An element with no children
							// yields an empty array, not null.
							XmlReader attachmentsReader = reader.ReadSubtree();
							List<HWY> attachments = new List<HWY>();
						{
							// Children are added in document order, and names not listed in the
							// switch are skipped without error.
							while (JE(attachmentsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = attachmentsReader.LocalName;
									switch (childName) {
										case "ItemAttachment":
										{
											itemAttachmentReader = RP.UE("ItemAttachment");
											// Both attachment kinds go into one array, cast to the
											// shared element type, so their relative order in the
											// document is preserved.
											attachments.Add((HWY)itemAttachmentReader.WE(attachmentsReader.ReadSubtree()));
											TE(reader, "ItemAttachment");
											break;
										}
										case "FileAttachment":
										{
											fileAttachmentReader = TP.UE("FileAttachment");
											attachments.Add((HWY)fileAttachmentReader.WE(attachmentsReader.ReadSubtree()));
											TE(reader, "FileAttachment");
											break;
										}
									}
								}
								AE(attachmentsReader);
							}
						}
							target.U = attachments.ToArray();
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
							target.L = Convert.ToDateTime(value);
							target.N = true;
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
							target.V = Convert.ToInt32(value);
							target.Z = true;
							break;
						}
						case "Categories":
						{
							XmlReader categoriesReader = reader.ReadSubtree();
							List<string> categories = new List<string>();
						{
							while (JE(categoriesReader)) {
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
								AE(categoriesReader);
							}
						}
							target.I = categories.ToArray();
							break;
						}
						case "Importance":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.B = ISC.D(value);
							target.M = true;
							break;
						}
						case "InReplyTo":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DC = value;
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
							target.WC = Convert.ToBoolean(value);
							target.YC = true;
							break;
						}
						case "IsDraft":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.OC = Convert.ToBoolean(value);
							target.AC = true;
							break;
						}
						case "IsFromMe":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.TC = Convert.ToBoolean(value);
							target.JC = true;
							break;
						}
						case "IsResend":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.RC = Convert.ToBoolean(value);
							target.QC = true;
							break;
						}
						case "IsUnmodified":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.KC = Convert.ToBoolean(value);
							target.UC = true;
							break;
						}
						case "InternetMessageHeaders":
						{
							XmlReader headersReader = reader.ReadSubtree();
							List<POY> headers = new List<POY>();
						{
							while (JE(headersReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = headersReader.LocalName;
									switch (childName) {
										case "InternetMessageHeader":
										{
											internetMessageHeaderReader = TB.UE("InternetMessageHeader");
											headers.Add(internetMessageHeaderReader.WE(headersReader.ReadSubtree()));
											TE(reader, "InternetMessageHeader");
											break;
										}
									}
								}
								AE(headersReader);
							}
						}
							target.GC = headers.ToArray();
							break;
						}
						case "DateTimeSent":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.LC = Convert.ToDateTime(value);
							target.NC = true;
							break;
						}
						case "DateTimeCreated":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.EC = Convert.ToDateTime(value);
							target.SC = true;
							break;
						}
						case "ResponseObjects":
						{
							XmlReader responseObjectsReader = reader.ReadSubtree();
							List<RWY> responseObjects = new List<RWY>();
						{
							// Response actions share one element type. Each kind has its own
							// reader, chosen by the child's name, and an unlisted kind is dropped.
							while (JE(responseObjectsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = responseObjectsReader.LocalName;
									switch (childName) {
										case "RemoveItem":
										{
											removeItemReader = IB.UE("RemoveItem");
											responseObjects.Add((RWY)removeItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "RemoveItem");
											break;
										}
										case "CancelCalendarItem":
										{
											cancelCalendarItemReader = LB.UE("CancelCalendarItem");
											responseObjects.Add((RWY)cancelCalendarItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "CancelCalendarItem");
											break;
										}
										case "TentativelyAcceptItem":
										{
											tentativelyAcceptItemReader = BB.UE("TentativelyAcceptItem");
											responseObjects.Add((RWY)tentativelyAcceptItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "TentativelyAcceptItem");
											break;
										}
										case "ForwardItem":
										{
											forwardItemReader = NB.UE("ForwardItem");
											responseObjects.Add((RWY)forwardItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "ForwardItem");
											break;
										}
										case "AcceptSharingInvitation":
										{
											acceptSharingInvitationReader = RB.UE("AcceptSharingInvitation");
											responseObjects.Add((RWY)acceptSharingInvitationReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "AcceptSharingInvitation");
											break;
										}
										case "SuppressReadReceipt":
										{
											suppressReadReceiptReader = QB.UE("SuppressReadReceipt");
											responseObjects.Add((RWY)suppressReadReceiptReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "SuppressReadReceipt");
											break;
										}
										case "AcceptItem":
										{
											acceptItemReader = FH.UE("AcceptItem");
											responseObjects.Add((RWY)acceptItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "AcceptItem");
											break;
										}
										case "AddItemToMyCalendar":
										{
											addItemToMyCalendarReader = KB.UE("AddItemToMyCalendar");
											responseObjects.Add((RWY)addItemToMyCalendarReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "AddItemToMyCalendar");
											break;
										}
										case "ReplyAllToItem":
										{
											replyAllToItemReader = EB.UE("ReplyAllToItem");
											responseObjects.Add((RWY)replyAllToItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "ReplyAllToItem");
											break;
										}
										case "PostReplyItem":
										{
											postReplyItemReader = HB.UE("PostReplyItem");
											responseObjects.Add((RWY)postReplyItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "PostReplyItem");
											break;
										}
										case "DeclineItem":
										{
											declineItemReader = VB.UE("DeclineItem");
											responseObjects.Add((RWY)declineItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "DeclineItem");
											break;
										}
										case "ReplyToItem":
										{
											replyToItemReader = SB.UE("ReplyToItem");
											responseObjects.Add((RWY)replyToItemReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "ReplyToItem");
											break;
										}
										case "ProposeNewTime":
										{
											proposeNewTimeReader = PB.UE("ProposeNewTime");
											responseObjects.Add((RWY)proposeNewTimeReader.WE(responseObjectsReader.ReadSubtree()));
											TE(reader, "ProposeNewTime");
											break;
										}
									}
								}
								AE(responseObjectsReader);
							}
						}
							target.VC = responseObjects.ToArray();
							break;
						}
						case "ReminderDueBy":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ZC = Convert.ToDateTime(value);
							target.HC = true;
							break;
						}
						case "ReminderIsSet":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.PC = Convert.ToBoolean(value);
							target.IC = true;
							break;
						}
						case "ReminderNextTime":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.BC = Convert.ToDateTime(value);
							target.FC = true;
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
							target.XC = value;
							break;
						}
						case "DisplayCc":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.MC = value;
							break;
						}
						case "DisplayTo":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DW = value;
							break;
						}
						case "HasAttachments":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.CW = Convert.ToBoolean(value);
							target.WW = true;
							break;
						}
						case "ExtendedProperty":
						{
							extendedPropertyReader = BV.UE("ExtendedProperty");
							extendedProperties.Add(extendedPropertyReader.WE(reader.ReadSubtree()));
							TE(reader, "ExtendedProperty");
							break;
						}
						case "Culture":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.OW = value;
							break;
						}
						case "EffectiveRights":
						{
							effectiveRightsReader = FB.UE("EffectiveRights");
							target.AW = effectiveRightsReader.WE(reader.ReadSubtree());
							TE(reader, "EffectiveRights");
							break;
						}
						case "LastModifiedName":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.TW = value;
							break;
						}
						case "LastModifiedTime":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.JW = Convert.ToDateTime(value);
							target.RW = true;
							break;
						}
						case "IsAssociated":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.QW = Convert.ToBoolean(value);
							target.KW = true;
							break;
						}
						case "WebClientReadFormQueryString":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.UW = value;
							break;
						}
						case "WebClientEditFormQueryString":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.GW = value;
							break;
						}
						case "ConversationId":
						{
							// The reader used for item ids is reused here under a different
							// element name, so the conversation id is parsed the same way as an
							// item id.
							itemIdReader = JS.UE("ConversationId");
							target.LW = itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ConversationId");
							break;
						}
						case "UniqueBody":
						{
							// UniqueBody, NormalizedBody and TextBody are read with the same body
							// reader as Body, and each is stored in its own field.
							bodyReader = OP.UE("UniqueBody");
							target.NW = bodyReader.WE(reader.ReadSubtree());
							TE(reader, "UniqueBody");
							break;
						}
						case "Flag":
						{
							flagReader = XB.UE("Flag");
							target.EW = flagReader.WE(reader.ReadSubtree());
							TE(reader, "Flag");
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
							target.SW = Convert.FromBase64String(value);
							break;
						}
						case "InstanceKey":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.VW = Convert.FromBase64String(value);
							break;
						}
						case "NormalizedBody":
						{
							bodyReader = OP.UE("NormalizedBody");
							target.ZW = bodyReader.WE(reader.ReadSubtree());
							TE(reader, "NormalizedBody");
							break;
						}
						case "EntityExtractionResult":
						{
							entityExtractionResultReader = MB.UE("EntityExtractionResult");
							target.HW = entityExtractionResultReader.WE(reader.ReadSubtree());
							TE(reader, "EntityExtractionResult");
							break;
						}
						case "PolicyTag":
						{
							// PolicyTag and ArchiveTag share one reader type and differ only by
							// element name and target field.
							retentionTagReader = KF.UE("PolicyTag");
							target.PW = retentionTagReader.WE(reader.ReadSubtree());
							TE(reader, "PolicyTag");
							break;
						}
						case "ArchiveTag":
						{
							retentionTagReader = KF.UE("ArchiveTag");
							target.IW = retentionTagReader.WE(reader.ReadSubtree());
							TE(reader, "ArchiveTag");
							break;
						}
						case "RetentionDate":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.BW = Convert.ToDateTime(value);
							target.FW = true;
							break;
						}
						case "Preview":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.XW = value;
							break;
						}
						case "RightsManagementLicenseData":
						{
							rightsManagementLicenseDataReader = UF.UE("RightsManagementLicenseData");
							target.MW = rightsManagementLicenseDataReader.WE(reader.ReadSubtree());
							TE(reader, "RightsManagementLicenseData");
							break;
						}
						case "NextPredictedAction":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DY = XSC.D(value);
							target.CY = true;
							break;
						}
						case "GroupingAction":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.WY = XSC.D(value);
							target.YY = true;
							break;
						}
						case "PredictedActionReasons":
						{
							XmlReader reasonsReader = reader.ReadSubtree();
							List<PredictedActionReasonType> reasons = new List<PredictedActionReasonType>();
						{
							while (JE(reasonsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = reasonsReader.LocalName;
									switch (childName) {
										case "PredictedActionReason":
										{
											reasonsReader.Read();
											String value = reasonsReader.Value;
											reasons.Add(MSC.D(value));
											break;
										}
									}
								}
								AE(reasonsReader);
							}
						}
							target.OY = reasons.ToArray();
							break;
						}
						case "IsClutter":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.AY = Convert.ToBoolean(value);
							target.TY = true;
							break;
						}
						case "BlockStatus":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.JY = Convert.ToBoolean(value);
							target.RY = true;
							break;
						}
						case "HasBlockedImages":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.QY = Convert.ToBoolean(value);
							target.KY = true;
							break;
						}
						case "TextBody":
						{
							bodyReader = OP.UE("TextBody");
							target.UY = bodyReader.WE(reader.ReadSubtree());
							TE(reader, "TextBody");
							break;
						}
						case "IconIndex":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.GY = DVC.D(value);
							target.LY = true;
							break;
						}
					}
				}
				
				if (YE) {
					AE(reader);
				}
				
			}while(RE(reader));
			
			// This assignment runs after the loop, so it always replaces the array, even when no
			// ExtendedProperty element was seen. In that case the target gets a copy of its
			// previous entries, or an empty array if it had none, and never ends up null.
			target.YW = extendedProperties.ToArray();
		}
	}
	
	/// <summary>
	/// Reads message-specific elements and passes every other element to the item reader. A message
	/// record therefore fills both the message fields and the common item fields on the same
	/// target.
	/// </summary>
	internal class ZH :BE<TWY>{
#pragma warning disable 1591
		VH baseReader;
		XH mailboxHolderReader;
		JZ mailboxReader;
		MH approvalRequestDataReader;
		DP votingInformationReader;
		WP reminderMessageDataReader;
#pragma warning restore 1591
		public ZH(string name):base(name){
			// The base reader is fetched with a null name, so all message readers share the single
			// registered item reader for that key.
			this.baseReader = VH.UE(null);
		}
		public static ZH UE(string name){
			ZH instance = ZE.R<ZH>(name);
			if (instance == null) {
				instance = new ZH(name);
				ZE.Q(instance);
			}
			return instance;
		}
		public override void WE(XmlReader reader, TWY target){
			
			if (OE(reader)) {
				AE(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "Sender":
						{
							mailboxHolderReader = XH.UE("Sender");
							target.NY = mailboxHolderReader.WE(reader.ReadSubtree());
							TE(reader, "Sender");
							break;
						}
						case "ToRecipients":
						{
							// ToRecipients, CcRecipients, BccRecipients and ReplyTo are parsed the
							// same way. Only Mailbox children are kept, each becomes one entry in
							// the array, and the array replaces any previous one.
							XmlReader recipientsReader = reader.ReadSubtree();
							List<BDY> recipients = new List<BDY>();
						{
							while (JE(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = JZ.UE("Mailbox");
											recipients.Add(mailboxReader.WE(recipientsReader.ReadSubtree()));
											TE(reader, "Mailbox");
											break;
										}
									}
								}
								AE(recipientsReader);
							}
						}
							target.EY = recipients.ToArray();
							break;
						}
						case "CcRecipients":
						{
							XmlReader recipientsReader = reader.ReadSubtree();
							List<BDY> recipients = new List<BDY>();
						{
							while (JE(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = JZ.UE("Mailbox");
											recipients.Add(mailboxReader.WE(recipientsReader.ReadSubtree()));
											TE(reader, "Mailbox");
											break;
										}
									}
								}
								AE(recipientsReader);
							}
						}
							target.SY = recipients.ToArray();
							break;
						}
						case "BccRecipients":
						{
							XmlReader recipientsReader = reader.ReadSubtree();
							List<BDY> recipients = new List<BDY>();
						{
							while (JE(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = JZ.UE("Mailbox");
											recipients.Add(mailboxReader.WE(recipientsReader.ReadSubtree()));
											TE(reader, "Mailbox");
											break;
										}
									}
								}
								AE(recipientsReader);
							}
						}
							target.VY = recipients.ToArray();
							break;
						}
						case "IsReadReceiptRequested":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.ZY = Convert.ToBoolean(value);
							target.HY = true;
							break;
						}
						case "IsDeliveryReceiptRequested":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.PY = Convert.ToBoolean(value);
							target.IY = true;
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
							target.BY = Convert.FromBase64String(value);
							break;
						}
						case "ConversationTopic":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.FY = value;
							break;
						}
						case "From":
						{
							mailboxHolderReader = XH.UE("From");
							target.XY = mailboxHolderReader.WE(reader.ReadSubtree());
							TE(reader, "From");
							break;
						}
						case "InternetMessageId":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.MY = value;
							break;
						}
						case "IsRead":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.DO = Convert.ToBoolean(value);
							target.CO = true;
							break;
						}
						case "IsResponseRequested":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.WO = Convert.ToBoolean(value);
							target.YO = true;
							break;
						}
						case "References":
						{
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							String value = reader.Value;
							target.OO = value;
							break;
						}
						case "ReplyTo":
						{
							XmlReader recipientsReader = reader.ReadSubtree();
							List<BDY> recipients = new List<BDY>();
						{
							while (JE(recipientsReader)) {
								if ((reader.NodeType == XmlNodeType.Element)) {
									string childName = recipientsReader.LocalName;
									switch (childName) {
										case "Mailbox":
										{
											mailboxReader = JZ.UE("Mailbox");
											recipients.Add(mailboxReader.WE(recipientsReader.ReadSubtree()));
											TE(reader, "Mailbox");
											break;
										}
									}
								}
								AE(recipientsReader);
							}
						}
							target.AO = recipients.ToArray();
							break;
						}
						case "ReceivedBy":
						{
							mailboxHolderReader = XH.UE("ReceivedBy");
							target.TO = mailboxHolderReader.WE(reader.ReadSubtree());
							TE(reader, "ReceivedBy");
							break;
						}
						case "ReceivedRepresenting":
						{
							mailboxHolderReader = XH.UE("ReceivedRepresenting");
							target.JO = mailboxHolderReader.WE(reader.ReadSubtree());
							TE(reader, "ReceivedRepresenting");
							break;
						}
						case "ApprovalRequestData":
						{
							approvalRequestDataReader = MH.UE("ApprovalRequestData");
							target.RO = approvalRequestDataReader.WE(reader.ReadSubtree());
							TE(reader, "ApprovalRequestData");
							break;
						}
						case "VotingInformation":
						{
							votingInformationReader = DP.UE("VotingInformation");
							target.QO = votingInformationReader.WE(reader.ReadSubtree());
							TE(reader, "VotingInformation");
							break;
						}
						case "ReminderMessageData":
						{
							reminderMessageDataReader = WP.UE("ReminderMessageData");
							target.KO = reminderMessageDataReader.WE(reader.ReadSubtree());
							TE(reader, "ReminderMessageData");
							break;
						}
						// Any element not handled above goes to the item reader with the same
						// reader and target, so message elements take precedence over item
						// elements of the same name.
						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				
				if (YE) {
					AE(reader);
				}
				
			}while(RE(reader));
		}
	}
	
	/// <summary>
	/// Adds the reference item id to the message fields. Everything else is handled by the message
	/// reader, and through it by the item reader.
	/// </summary>
	internal class HH :HE{
#pragma warning disable 1591
		ZH baseReader;
		JS itemIdReader;
#pragma warning restore 1591
		public HH(string name):base(name){
			this.baseReader = ZH.UE(null);
		}
		public static HH UE(string name){
			HH instance = ZE.R<HH>(name);
			if (instance == null) {
				instance = new HH(name);
				ZE.Q(instance);
			}
			return instance;
		}
		/// <summary>
		/// Handles only ReferenceItemId itself and passes every other element down the chain:
		/// message reader, then item reader.
		/// </summary>
		public void WE(XmlReader reader, JWY target){
			
			if (OE(reader)) {
				AE(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "ReferenceItemId":
						{
							itemIdReader = JS.UE("ReferenceItemId");
							target.UO = itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ReferenceItemId");
							break;
						}
						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				
				if (YE) {
					AE(reader);
				}
				
			}while(RE(reader));
		}
	}
	
	/// <summary>
	/// Adds the object name on top of the reference-message fields. This makes a three-level chain:
	/// this reader, then the reference reader, then the message and item readers.
	/// </summary>
	internal class PH :HE{
#pragma warning disable 1591
		HH baseReader;
#pragma warning restore 1591
		public PH(string name):base(name){
			this.baseReader = HH.UE(null);
		}
		public static PH UE(string name){
			PH instance = ZE.R<PH>(name);
			if (instance == null) {
				instance = new PH(name);
				ZE.Q(instance);
			}
			return instance;
		}
		public void WE(XmlReader reader, RWY target){
			
			if (OE(reader)) {
				AE(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					string name = reader.LocalName;
					switch (name) {
						case "ObjectName":
						{
							// The loop also accepts attribute nodes. On an attribute, this call
							// returns the attribute's value as text.
							target.GO = reader.ReadContentAsString();
							break;
						}
						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				
				if (YE) {
					AE(reader);
				}
				
			}while(RE(reader));
		}
	}
	
	/// <summary>
	/// Handles no element of its own and forwards every element or attribute to the response-object
	/// reader. Its target type relies on being accepted by that reader's method.
	/// </summary>
	internal class IH :BE<QWY>{
#pragma warning disable 1591
		PH baseReader;
#pragma warning restore 1591
		public IH(string name):base(name){
			this.baseReader = PH.UE(null);
		}
		public static IH UE(string name){
			IH instance = ZE.R<IH>(name);
			if (instance == null) {
				instance = new IH(name);
				ZE.Q(instance);
			}
			return instance;
		}
		public override void WE(XmlReader reader, QWY target){
			
			if (OE(reader)) {
				AE(reader);
			}
			
			do {
				if (((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute))) {
					
					// The name is read but not used, since every node goes to the base reader
					// regardless of its name.
					_ = reader.LocalName;
					baseReader.WE(reader, target);
				}
				
				if (YE) {
					AE(reader);
				}
				
			}while(RE(reader));
		}
	}
	
}
