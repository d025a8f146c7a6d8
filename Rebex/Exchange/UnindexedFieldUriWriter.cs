/*
 * Converts an UnindexedFieldURIType value into its prefixed text form and writes that text through
 * an XmlWriter, wherever the caller has left the writer. The static Write method is a lookup table
 * held in a single switch of 340 cases. Each case emits one fixed string of the form
 * prefix:LocalName and then leaves, so a call makes exactly one WriteValue call or none. No state
 * is kept between calls, and the empty constructor plays no part in the conversion. A value that
 * matches no case raises ArgumentOutOfRangeException before anything reaches the writer.
 */
using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// The class has no fields and its only working member is static, so nothing here is shared
	/// between calls except the writer each caller passes in.
	/// </summary>
	internal class UnindexedFieldUriWriter
	{
		/// <summary>
		/// Does nothing; Write is static and needs no instance, so creating one changes nothing
		/// about the output.
		/// </summary>
		public UnindexedFieldUriWriter()
		{
		}
		/// <summary>
		/// Writes text only: the caller must already have opened the element or attribute that
		/// should receive the string, and this method neither opens nor closes anything. A null
		/// writer fails with NullReferenceException for any matched value, while an unmatched value
		/// throws from the default branch without touching the writer. Example: itemSubject
		/// produces the text item:Subject and the writer stays in the same element.
		/// </summary>
		public static void Write(System.Xml.XmlWriter writer, UnindexedFieldURIType value)
		{
			// This local holds the same value as the parameter; the default branch formats the
			// parameter itself, so its message shows exactly what was passed in.
			UnindexedFieldURIType fieldUri = value;
			// C# rejects duplicate case labels, so each enum member maps to at most one string
			// here, and case order does not affect which branch runs. The member name cannot be
			// split into prefix and local name by rule alone, because
			// meetingRequestMeetingRequestType could be split after meeting or after
			// meetingRequest; every string is therefore spelled out instead of being derived from
			// the member name.
			switch (fieldUri)
			{
				// The folder group has 15 cases, each writing folder: followed by a property name.
				// Capitalisation is emitted exactly as typed, so a change in case here changes the
				// output text.
				case UnindexedFieldURIType.folderFolderId:
				{
					// WriteValue(string) writes the text as content; every string in this switch
					// holds only letters, digits and one colon, so XML escaping leaves them
					// unchanged.
					writer.WriteValue("folder:FolderId");
					// Each case ends with break, so no case falls through into the next and one
					// call never writes two strings.
					break;
				}
				// ParentFolderId also appears under item; only the prefix tells the two apart, so
				// an edit found by searching on the local name may hit the wrong group.
				case UnindexedFieldURIType.folderParentFolderId:
				{
					writer.WriteValue("folder:ParentFolderId");
					break;
				}
				// DisplayName occurs under folder, contacts and persona; the three cases differ
				// only in their prefix.
				case UnindexedFieldURIType.folderDisplayName:
				{
					writer.WriteValue("folder:DisplayName");
					break;
				}
				case UnindexedFieldURIType.folderUnreadCount:
				{
					writer.WriteValue("folder:UnreadCount");
					break;
				}
				case UnindexedFieldURIType.folderTotalCount:
				{
					writer.WriteValue("folder:TotalCount");
					break;
				}
				// ChildFolderCount, TotalCount and UnreadCount are three separate strings;
				// UnreadCount also appears under conversation with its own prefix.
				case UnindexedFieldURIType.folderChildFolderCount:
				{
					writer.WriteValue("folder:ChildFolderCount");
					break;
				}
				case UnindexedFieldURIType.folderFolderClass:
				{
					writer.WriteValue("folder:FolderClass");
					break;
				}
				case UnindexedFieldURIType.folderSearchParameters:
				{
					writer.WriteValue("folder:SearchParameters");
					break;
				}
				case UnindexedFieldURIType.folderManagedFolderInformation:
				{
					writer.WriteValue("folder:ManagedFolderInformation");
					break;
				}
				case UnindexedFieldURIType.folderPermissionSet:
				{
					writer.WriteValue("folder:PermissionSet");
					break;
				}
				// EffectiveRights exists under both folder and item, while SharingEffectiveRights
				// is a separate folder string; the two folder entries differ only by the leading
				// word.
				case UnindexedFieldURIType.folderEffectiveRights:
				{
					writer.WriteValue("folder:EffectiveRights");
					break;
				}
				case UnindexedFieldURIType.folderSharingEffectiveRights:
				{
					writer.WriteValue("folder:SharingEffectiveRights");
					break;
				}
				case UnindexedFieldURIType.folderDistinguishedFolderId:
				{
					writer.WriteValue("folder:DistinguishedFolderId");
					break;
				}
				// PolicyTag and ArchiveTag are written under both folder and item; each pair
				// differs only in its prefix.
				case UnindexedFieldURIType.folderPolicyTag:
				{
					writer.WriteValue("folder:PolicyTag");
					break;
				}
				case UnindexedFieldURIType.folderArchiveTag:
				{
					writer.WriteValue("folder:ArchiveTag");
					break;
				}
				// The item group starts here with 56 cases, all prefixed item:. Several local
				// names in it reappear under conversation, so keep the prefix when copying an
				// entry.
				case UnindexedFieldURIType.itemItemId:
				{
					writer.WriteValue("item:ItemId");
					break;
				}
				// Same local name as folder:ParentFolderId above; this case writes the
				// item-prefixed form.
				case UnindexedFieldURIType.itemParentFolderId:
				{
					writer.WriteValue("item:ParentFolderId");
					break;
				}
				case UnindexedFieldURIType.itemItemClass:
				{
					writer.WriteValue("item:ItemClass");
					break;
				}
				case UnindexedFieldURIType.itemMimeContent:
				{
					writer.WriteValue("item:MimeContent");
					break;
				}
				case UnindexedFieldURIType.itemAttachments:
				{
					writer.WriteValue("item:Attachments");
					break;
				}
				case UnindexedFieldURIType.itemSubject:
				{
					writer.WriteValue("item:Subject");
					break;
				}
				// DateTimeReceived, DateTimeSent and DateTimeCreated differ only after DateTime;
				// no check is made on the text, so a typo in the suffix would still be written
				// without any error.
				case UnindexedFieldURIType.itemDateTimeReceived:
				{
					writer.WriteValue("item:DateTimeReceived");
					break;
				}
				case UnindexedFieldURIType.itemSize:
				{
					writer.WriteValue("item:Size");
					break;
				}
				// item:Categories has a conversation counterpart, conversation:Categories, and
				// that group also has GlobalCategories.
				case UnindexedFieldURIType.itemCategories:
				{
					writer.WriteValue("item:Categories");
					break;
				}
				// item:HasAttachments is matched by conversation:HasAttachments and
				// conversation:GlobalHasAttachments further down; all three are separate strings.
				case UnindexedFieldURIType.itemHasAttachments:
				{
					writer.WriteValue("item:HasAttachments");
					break;
				}
				case UnindexedFieldURIType.itemImportance:
				{
					writer.WriteValue("item:Importance");
					break;
				}
				case UnindexedFieldURIType.itemInReplyTo:
				{
					writer.WriteValue("item:InReplyTo");
					break;
				}
				case UnindexedFieldURIType.itemInternetMessageHeaders:
				{
					writer.WriteValue("item:InternetMessageHeaders");
					break;
				}
				case UnindexedFieldURIType.itemIsAssociated:
				{
					writer.WriteValue("item:IsAssociated");
					break;
				}
				case UnindexedFieldURIType.itemIsDraft:
				{
					writer.WriteValue("item:IsDraft");
					break;
				}
				case UnindexedFieldURIType.itemIsFromMe:
				{
					writer.WriteValue("item:IsFromMe");
					break;
				}
				case UnindexedFieldURIType.itemIsResend:
				{
					writer.WriteValue("item:IsResend");
					break;
				}
				case UnindexedFieldURIType.itemIsSubmitted:
				{
					writer.WriteValue("item:IsSubmitted");
					break;
				}
				case UnindexedFieldURIType.itemIsUnmodified:
				{
					writer.WriteValue("item:IsUnmodified");
					break;
				}
				case UnindexedFieldURIType.itemDateTimeSent:
				{
					writer.WriteValue("item:DateTimeSent");
					break;
				}
				case UnindexedFieldURIType.itemDateTimeCreated:
				{
					writer.WriteValue("item:DateTimeCreated");
					break;
				}
				// Body, UniqueBody, NormalizedBody and TextBody are four distinct item strings;
				// the last three share only the Body ending, so each needs its own case.
				case UnindexedFieldURIType.itemBody:
				{
					writer.WriteValue("item:Body");
					break;
				}
				case UnindexedFieldURIType.itemResponseObjects:
				{
					writer.WriteValue("item:ResponseObjects");
					break;
				}
				case UnindexedFieldURIType.itemSensitivity:
				{
					writer.WriteValue("item:Sensitivity");
					break;
				}
				// The four Reminder strings (DueBy, IsSet, NextTime, MinutesBeforeStart) share a
				// stem and differ only in the suffix.
				case UnindexedFieldURIType.itemReminderDueBy:
				{
					writer.WriteValue("item:ReminderDueBy");
					break;
				}
				case UnindexedFieldURIType.itemReminderIsSet:
				{
					writer.WriteValue("item:ReminderIsSet");
					break;
				}
				case UnindexedFieldURIType.itemReminderNextTime:
				{
					writer.WriteValue("item:ReminderNextTime");
					break;
				}
				case UnindexedFieldURIType.itemReminderMinutesBeforeStart:
				{
					writer.WriteValue("item:ReminderMinutesBeforeStart");
					break;
				}
				case UnindexedFieldURIType.itemDisplayTo:
				{
					writer.WriteValue("item:DisplayTo");
					break;
				}
				case UnindexedFieldURIType.itemDisplayCc:
				{
					writer.WriteValue("item:DisplayCc");
					break;
				}
				// item:Culture also appears as contacts:Culture; only the prefix differs.
				case UnindexedFieldURIType.itemCulture:
				{
					writer.WriteValue("item:Culture");
					break;
				}
				case UnindexedFieldURIType.itemEffectiveRights:
				{
					writer.WriteValue("item:EffectiveRights");
					break;
				}
				case UnindexedFieldURIType.itemLastModifiedName:
				{
					writer.WriteValue("item:LastModifiedName");
					break;
				}
				// item:LastModifiedTime also appears under conversation, where it has no Global
				// partner.
				case UnindexedFieldURIType.itemLastModifiedTime:
				{
					writer.WriteValue("item:LastModifiedTime");
					break;
				}
				// The same local name is written as conversation:ConversationId further down; keep
				// the two prefixes apart.
				case UnindexedFieldURIType.itemConversationId:
				{
					writer.WriteValue("item:ConversationId");
					break;
				}
				case UnindexedFieldURIType.itemUniqueBody:
				{
					writer.WriteValue("item:UniqueBody");
					break;
				}
				case UnindexedFieldURIType.itemFlag:
				{
					writer.WriteValue("item:Flag");
					break;
				}
				case UnindexedFieldURIType.itemStoreEntryId:
				{
					writer.WriteValue("item:StoreEntryId");
					break;
				}
				// InstanceKey, Preview, NextPredictedAction and GroupingAction below are repeated
				// under conversation with the conversation: prefix.
				case UnindexedFieldURIType.itemInstanceKey:
				{
					writer.WriteValue("item:InstanceKey");
					break;
				}
				case UnindexedFieldURIType.itemNormalizedBody:
				{
					writer.WriteValue("item:NormalizedBody");
					break;
				}
				case UnindexedFieldURIType.itemEntityExtractionResult:
				{
					writer.WriteValue("item:EntityExtractionResult");
					break;
				}
				case UnindexedFieldURIType.itemPolicyTag:
				{
					writer.WriteValue("item:PolicyTag");
					break;
				}
				case UnindexedFieldURIType.itemArchiveTag:
				{
					writer.WriteValue("item:ArchiveTag");
					break;
				}
				case UnindexedFieldURIType.itemRetentionDate:
				{
					writer.WriteValue("item:RetentionDate");
					break;
				}
				case UnindexedFieldURIType.itemPreview:
				{
					writer.WriteValue("item:Preview");
					break;
				}
				case UnindexedFieldURIType.itemNextPredictedAction:
				{
					writer.WriteValue("item:NextPredictedAction");
					break;
				}
				case UnindexedFieldURIType.itemGroupingAction:
				{
					writer.WriteValue("item:GroupingAction");
					break;
				}
				case UnindexedFieldURIType.itemPredictedActionReasons:
				{
					writer.WriteValue("item:PredictedActionReasons");
					break;
				}
				// item:IsClutter and conversation:HasClutter use different leading words, not just
				// a different prefix.
				case UnindexedFieldURIType.itemIsClutter:
				{
					writer.WriteValue("item:IsClutter");
					break;
				}
				case UnindexedFieldURIType.itemRightsManagementLicenseData:
				{
					writer.WriteValue("item:RightsManagementLicenseData");
					break;
				}
				case UnindexedFieldURIType.itemBlockStatus:
				{
					writer.WriteValue("item:BlockStatus");
					break;
				}
				case UnindexedFieldURIType.itemHasBlockedImages:
				{
					writer.WriteValue("item:HasBlockedImages");
					break;
				}
				// ReadForm and EditForm variants share the WebClient prefix and the QueryString
				// ending; only the middle word differs.
				case UnindexedFieldURIType.itemWebClientReadFormQueryString:
				{
					writer.WriteValue("item:WebClientReadFormQueryString");
					break;
				}
				case UnindexedFieldURIType.itemWebClientEditFormQueryString:
				{
					writer.WriteValue("item:WebClientEditFormQueryString");
					break;
				}
				case UnindexedFieldURIType.itemTextBody:
				{
					writer.WriteValue("item:TextBody");
					break;
				}
				// Last item case; conversation has both IconIndex and GlobalIconIndex.
				case UnindexedFieldURIType.itemIconIndex:
				{
					writer.WriteValue("item:IconIndex");
					break;
				}
				// The message group runs for 19 cases, each prefixed message:.
				case UnindexedFieldURIType.messageConversationIndex:
				{
					writer.WriteValue("message:ConversationIndex");
					break;
				}
				// ConversationTopic is also written under conversation; the two differ only in
				// their prefix.
				case UnindexedFieldURIType.messageConversationTopic:
				{
					writer.WriteValue("message:ConversationTopic");
					break;
				}
				case UnindexedFieldURIType.messageInternetMessageId:
				{
					writer.WriteValue("message:InternetMessageId");
					break;
				}
				case UnindexedFieldURIType.messageIsRead:
				{
					writer.WriteValue("message:IsRead");
					break;
				}
				// IsResponseRequested also exists as calendar:IsResponseRequested, written by a
				// separate case.
				case UnindexedFieldURIType.messageIsResponseRequested:
				{
					writer.WriteValue("message:IsResponseRequested");
					break;
				}
				// IsReadReceiptRequested and IsDeliveryReceiptRequested differ only in one word;
				// both end in ReceiptRequested.
				case UnindexedFieldURIType.messageIsReadReceiptRequested:
				{
					writer.WriteValue("message:IsReadReceiptRequested");
					break;
				}
				case UnindexedFieldURIType.messageIsDeliveryReceiptRequested:
				{
					writer.WriteValue("message:IsDeliveryReceiptRequested");
					break;
				}
				case UnindexedFieldURIType.messageReceivedBy:
				{
					writer.WriteValue("message:ReceivedBy");
					break;
				}
				case UnindexedFieldURIType.messageReceivedRepresenting:
				{
					writer.WriteValue("message:ReceivedRepresenting");
					break;
				}
				case UnindexedFieldURIType.messageReferences:
				{
					writer.WriteValue("message:References");
					break;
				}
				case UnindexedFieldURIType.messageReplyTo:
				{
					writer.WriteValue("message:ReplyTo");
					break;
				}
				case UnindexedFieldURIType.messageFrom:
				{
					writer.WriteValue("message:From");
					break;
				}
				case UnindexedFieldURIType.messageSender:
				{
					writer.WriteValue("message:Sender");
					break;
				}
				// ToRecipients, CcRecipients and BccRecipients form a trio; in the item group
				// DisplayTo and DisplayCc use the shorter To and Cc forms without the Recipients
				// ending.
				case UnindexedFieldURIType.messageToRecipients:
				{
					writer.WriteValue("message:ToRecipients");
					break;
				}
				case UnindexedFieldURIType.messageCcRecipients:
				{
					writer.WriteValue("message:CcRecipients");
					break;
				}
				case UnindexedFieldURIType.messageBccRecipients:
				{
					writer.WriteValue("message:BccRecipients");
					break;
				}
				case UnindexedFieldURIType.messageApprovalRequestData:
				{
					writer.WriteValue("message:ApprovalRequestData");
					break;
				}
				case UnindexedFieldURIType.messageVotingInformation:
				{
					writer.WriteValue("message:VotingInformation");
					break;
				}
				case UnindexedFieldURIType.messageReminderMessageData:
				{
					writer.WriteValue("message:ReminderMessageData");
					break;
				}
				// The meeting group has 7 cases. It is a separate prefix from meetingRequest,
				// which follows and has its own 3 cases.
				case UnindexedFieldURIType.meetingAssociatedCalendarItemId:
				{
					writer.WriteValue("meeting:AssociatedCalendarItemId");
					break;
				}
				case UnindexedFieldURIType.meetingIsDelegated:
				{
					writer.WriteValue("meeting:IsDelegated");
					break;
				}
				case UnindexedFieldURIType.meetingIsOutOfDate:
				{
					writer.WriteValue("meeting:IsOutOfDate");
					break;
				}
				case UnindexedFieldURIType.meetingHasBeenProcessed:
				{
					writer.WriteValue("meeting:HasBeenProcessed");
					break;
				}
				case UnindexedFieldURIType.meetingResponseType:
				{
					writer.WriteValue("meeting:ResponseType");
					break;
				}
				case UnindexedFieldURIType.meetingProposedStart:
				{
					writer.WriteValue("meeting:ProposedStart");
					break;
				}
				case UnindexedFieldURIType.meetingProposedEnd:
				{
					writer.WriteValue("meeting:ProposedEnd");
					break;
				}
				// meetingRequest is the only prefix in this switch with an internal capital
				// letter; distributionlist and postitem are written entirely in lower case, so
				// prefixes do not follow one casing rule.
				case UnindexedFieldURIType.meetingRequestMeetingRequestType:
				{
					writer.WriteValue("meetingRequest:MeetingRequestType");
					break;
				}
				case UnindexedFieldURIType.meetingRequestIntendedFreeBusyStatus:
				{
					writer.WriteValue("meetingRequest:IntendedFreeBusyStatus");
					break;
				}
				case UnindexedFieldURIType.meetingRequestChangeHighlights:
				{
					writer.WriteValue("meetingRequest:ChangeHighlights");
					break;
				}
				// The calendar group has 51 cases, all prefixed calendar:.
				case UnindexedFieldURIType.calendarStart:
				{
					writer.WriteValue("calendar:Start");
					break;
				}
				case UnindexedFieldURIType.calendarEnd:
				{
					writer.WriteValue("calendar:End");
					break;
				}
				case UnindexedFieldURIType.calendarOriginalStart:
				{
					writer.WriteValue("calendar:OriginalStart");
					break;
				}
				// StartWallClock and EndWallClock are separate strings from calendar:Start and
				// calendar:End.
				case UnindexedFieldURIType.calendarStartWallClock:
				{
					writer.WriteValue("calendar:StartWallClock");
					break;
				}
				case UnindexedFieldURIType.calendarEndWallClock:
				{
					writer.WriteValue("calendar:EndWallClock");
					break;
				}
				// StartTimeZoneId and EndTimeZoneId differ from StartTimeZone and EndTimeZone
				// further down only by the Id suffix. TimeZone and MeetingTimeZone are two more
				// distinct strings.
				case UnindexedFieldURIType.calendarStartTimeZoneId:
				{
					writer.WriteValue("calendar:StartTimeZoneId");
					break;
				}
				case UnindexedFieldURIType.calendarEndTimeZoneId:
				{
					writer.WriteValue("calendar:EndTimeZoneId");
					break;
				}
				case UnindexedFieldURIType.calendarIsAllDayEvent:
				{
					writer.WriteValue("calendar:IsAllDayEvent");
					break;
				}
				// LegacyFreeBusyStatus here and meetingRequest:IntendedFreeBusyStatus above share
				// the FreeBusyStatus ending but are separate strings under different prefixes.
				case UnindexedFieldURIType.calendarLegacyFreeBusyStatus:
				{
					writer.WriteValue("calendar:LegacyFreeBusyStatus");
					break;
				}
				// Location and EnhancedLocation are two separate strings; persona:Locations and
				// contacts:OfficeLocation are unrelated cases in other groups.
				case UnindexedFieldURIType.calendarLocation:
				{
					writer.WriteValue("calendar:Location");
					break;
				}
				case UnindexedFieldURIType.calendarEnhancedLocation:
				{
					writer.WriteValue("calendar:EnhancedLocation");
					break;
				}
				case UnindexedFieldURIType.calendarWhen:
				{
					writer.WriteValue("calendar:When");
					break;
				}
				case UnindexedFieldURIType.calendarIsMeeting:
				{
					writer.WriteValue("calendar:IsMeeting");
					break;
				}
				case UnindexedFieldURIType.calendarIsCancelled:
				{
					writer.WriteValue("calendar:IsCancelled");
					break;
				}
				// calendar:IsRecurring and task:IsRecurring have the same local name and differ
				// only in their prefix.
				case UnindexedFieldURIType.calendarIsRecurring:
				{
					writer.WriteValue("calendar:IsRecurring");
					break;
				}
				case UnindexedFieldURIType.calendarMeetingRequestWasSent:
				{
					writer.WriteValue("calendar:MeetingRequestWasSent");
					break;
				}
				// Matches message:IsResponseRequested in local name; this case writes the
				// calendar-prefixed form.
				case UnindexedFieldURIType.calendarIsResponseRequested:
				{
					writer.WriteValue("calendar:IsResponseRequested");
					break;
				}
				case UnindexedFieldURIType.calendarCalendarItemType:
				{
					writer.WriteValue("calendar:CalendarItemType");
					break;
				}
				case UnindexedFieldURIType.calendarMyResponseType:
				{
					writer.WriteValue("calendar:MyResponseType");
					break;
				}
				case UnindexedFieldURIType.calendarOrganizer:
				{
					writer.WriteValue("calendar:Organizer");
					break;
				}
				case UnindexedFieldURIType.calendarRequiredAttendees:
				{
					writer.WriteValue("calendar:RequiredAttendees");
					break;
				}
				case UnindexedFieldURIType.calendarOptionalAttendees:
				{
					writer.WriteValue("calendar:OptionalAttendees");
					break;
				}
				case UnindexedFieldURIType.calendarResources:
				{
					writer.WriteValue("calendar:Resources");
					break;
				}
				// The Count strings (ConflictingMeetingCount, AdjacentMeetingCount) and the list
				// strings (ConflictingMeetings, AdjacentMeetings) are four separate cases;
				// dropping Count switches to the other string.
				case UnindexedFieldURIType.calendarConflictingMeetingCount:
				{
					writer.WriteValue("calendar:ConflictingMeetingCount");
					break;
				}
				case UnindexedFieldURIType.calendarAdjacentMeetingCount:
				{
					writer.WriteValue("calendar:AdjacentMeetingCount");
					break;
				}
				case UnindexedFieldURIType.calendarConflictingMeetings:
				{
					writer.WriteValue("calendar:ConflictingMeetings");
					break;
				}
				case UnindexedFieldURIType.calendarAdjacentMeetings:
				{
					writer.WriteValue("calendar:AdjacentMeetings");
					break;
				}
				case UnindexedFieldURIType.calendarDuration:
				{
					writer.WriteValue("calendar:Duration");
					break;
				}
				case UnindexedFieldURIType.calendarTimeZone:
				{
					writer.WriteValue("calendar:TimeZone");
					break;
				}
				case UnindexedFieldURIType.calendarAppointmentReplyTime:
				{
					writer.WriteValue("calendar:AppointmentReplyTime");
					break;
				}
				case UnindexedFieldURIType.calendarAppointmentSequenceNumber:
				{
					writer.WriteValue("calendar:AppointmentSequenceNumber");
					break;
				}
				case UnindexedFieldURIType.calendarAppointmentState:
				{
					writer.WriteValue("calendar:AppointmentState");
					break;
				}
				// calendar:Recurrence and task:Recurrence share a local name; each group writes
				// its own.
				case UnindexedFieldURIType.calendarRecurrence:
				{
					writer.WriteValue("calendar:Recurrence");
					break;
				}
				// FirstOccurrence, LastOccurrence, ModifiedOccurrences and DeletedOccurrences
				// share a stem; the first two are singular and the last two plural.
				case UnindexedFieldURIType.calendarFirstOccurrence:
				{
					writer.WriteValue("calendar:FirstOccurrence");
					break;
				}
				case UnindexedFieldURIType.calendarLastOccurrence:
				{
					writer.WriteValue("calendar:LastOccurrence");
					break;
				}
				case UnindexedFieldURIType.calendarModifiedOccurrences:
				{
					writer.WriteValue("calendar:ModifiedOccurrences");
					break;
				}
				case UnindexedFieldURIType.calendarDeletedOccurrences:
				{
					writer.WriteValue("calendar:DeletedOccurrences");
					break;
				}
				case UnindexedFieldURIType.calendarMeetingTimeZone:
				{
					writer.WriteValue("calendar:MeetingTimeZone");
					break;
				}
				case UnindexedFieldURIType.calendarConferenceType:
				{
					writer.WriteValue("calendar:ConferenceType");
					break;
				}
				case UnindexedFieldURIType.calendarAllowNewTimeProposal:
				{
					writer.WriteValue("calendar:AllowNewTimeProposal");
					break;
				}
				case UnindexedFieldURIType.calendarIsOnlineMeeting:
				{
					writer.WriteValue("calendar:IsOnlineMeeting");
					break;
				}
				case UnindexedFieldURIType.calendarMeetingWorkspaceUrl:
				{
					writer.WriteValue("calendar:MeetingWorkspaceUrl");
					break;
				}
				case UnindexedFieldURIType.calendarNetShowUrl:
				{
					writer.WriteValue("calendar:NetShowUrl");
					break;
				}
				// UID is written in full capitals, unlike the Id endings used elsewhere such as
				// RecurrenceId, so the casing must stay as typed.
				case UnindexedFieldURIType.calendarUID:
				{
					writer.WriteValue("calendar:UID");
					break;
				}
				case UnindexedFieldURIType.calendarRecurrenceId:
				{
					writer.WriteValue("calendar:RecurrenceId");
					break;
				}
				case UnindexedFieldURIType.calendarDateTimeStamp:
				{
					writer.WriteValue("calendar:DateTimeStamp");
					break;
				}
				// Same stem as StartTimeZoneId above without the Id ending; both strings can be
				// written, by different enum members.
				case UnindexedFieldURIType.calendarStartTimeZone:
				{
					writer.WriteValue("calendar:StartTimeZone");
					break;
				}
				case UnindexedFieldURIType.calendarEndTimeZone:
				{
					writer.WriteValue("calendar:EndTimeZone");
					break;
				}
				// JoinOnlineMeetingUrl and OnlineMeetingSettings relate by name to IsOnlineMeeting
				// above but are separate strings.
				case UnindexedFieldURIType.calendarJoinOnlineMeetingUrl:
				{
					writer.WriteValue("calendar:JoinOnlineMeetingUrl");
					break;
				}
				case UnindexedFieldURIType.calendarOnlineMeetingSettings:
				{
					writer.WriteValue("calendar:OnlineMeetingSettings");
					break;
				}
				case UnindexedFieldURIType.calendarIsOrganizer:
				{
					writer.WriteValue("calendar:IsOrganizer");
					break;
				}
				// The task group has 22 cases, all prefixed task:.
				case UnindexedFieldURIType.taskActualWork:
				{
					writer.WriteValue("task:ActualWork");
					break;
				}
				case UnindexedFieldURIType.taskAssignedTime:
				{
					writer.WriteValue("task:AssignedTime");
					break;
				}
				case UnindexedFieldURIType.taskBillingInformation:
				{
					writer.WriteValue("task:BillingInformation");
					break;
				}
				case UnindexedFieldURIType.taskChangeCount:
				{
					writer.WriteValue("task:ChangeCount");
					break;
				}
				// task:Companies and contacts:Companies differ only in their prefix; contacts also
				// has CompanyName, a separate string.
				case UnindexedFieldURIType.taskCompanies:
				{
					writer.WriteValue("task:Companies");
					break;
				}
				// CompleteDate, IsComplete and PercentComplete are three distinct task strings
				// built around the same word.
				case UnindexedFieldURIType.taskCompleteDate:
				{
					writer.WriteValue("task:CompleteDate");
					break;
				}
				case UnindexedFieldURIType.taskContacts:
				{
					writer.WriteValue("task:Contacts");
					break;
				}
				case UnindexedFieldURIType.taskDelegationState:
				{
					writer.WriteValue("task:DelegationState");
					break;
				}
				case UnindexedFieldURIType.taskDelegator:
				{
					writer.WriteValue("task:Delegator");
					break;
				}
				case UnindexedFieldURIType.taskDueDate:
				{
					writer.WriteValue("task:DueDate");
					break;
				}
				case UnindexedFieldURIType.taskIsAssignmentEditable:
				{
					writer.WriteValue("task:IsAssignmentEditable");
					break;
				}
				case UnindexedFieldURIType.taskIsComplete:
				{
					writer.WriteValue("task:IsComplete");
					break;
				}
				case UnindexedFieldURIType.taskIsRecurring:
				{
					writer.WriteValue("task:IsRecurring");
					break;
				}
				case UnindexedFieldURIType.taskIsTeamTask:
				{
					writer.WriteValue("task:IsTeamTask");
					break;
				}
				// task:Mileage also appears as contacts:Mileage.
				case UnindexedFieldURIType.taskMileage:
				{
					writer.WriteValue("task:Mileage");
					break;
				}
				case UnindexedFieldURIType.taskOwner:
				{
					writer.WriteValue("task:Owner");
					break;
				}
				case UnindexedFieldURIType.taskPercentComplete:
				{
					writer.WriteValue("task:PercentComplete");
					break;
				}
				case UnindexedFieldURIType.taskRecurrence:
				{
					writer.WriteValue("task:Recurrence");
					break;
				}
				case UnindexedFieldURIType.taskStartDate:
				{
					writer.WriteValue("task:StartDate");
					break;
				}
				// Status and StatusDescription share a stem; the longer one needs its own case.
				case UnindexedFieldURIType.taskStatus:
				{
					writer.WriteValue("task:Status");
					break;
				}
				case UnindexedFieldURIType.taskStatusDescription:
				{
					writer.WriteValue("task:StatusDescription");
					break;
				}
				case UnindexedFieldURIType.taskTotalWork:
				{
					writer.WriteValue("task:TotalWork");
					break;
				}
				// The contacts group has 43 cases. Its prefix is plural, while most other prefixes
				// are singular, so contact: would not match this table.
				case UnindexedFieldURIType.contactsAlias:
				{
					writer.WriteValue("contacts:Alias");
					break;
				}
				case UnindexedFieldURIType.contactsAssistantName:
				{
					writer.WriteValue("contacts:AssistantName");
					break;
				}
				case UnindexedFieldURIType.contactsBirthday:
				{
					writer.WriteValue("contacts:Birthday");
					break;
				}
				case UnindexedFieldURIType.contactsBusinessHomePage:
				{
					writer.WriteValue("contacts:BusinessHomePage");
					break;
				}
				case UnindexedFieldURIType.contactsChildren:
				{
					writer.WriteValue("contacts:Children");
					break;
				}
				case UnindexedFieldURIType.contactsCompanies:
				{
					writer.WriteValue("contacts:Companies");
					break;
				}
				case UnindexedFieldURIType.contactsCompanyName:
				{
					writer.WriteValue("contacts:CompanyName");
					break;
				}
				// CompleteName here and persona's DisplayName and FileAs forms are separate
				// strings in separate groups.
				case UnindexedFieldURIType.contactsCompleteName:
				{
					writer.WriteValue("contacts:CompleteName");
					break;
				}
				case UnindexedFieldURIType.contactsContactSource:
				{
					writer.WriteValue("contacts:ContactSource");
					break;
				}
				// Same local name as item:Culture; this case writes the contacts form.
				case UnindexedFieldURIType.contactsCulture:
				{
					writer.WriteValue("contacts:Culture");
					break;
				}
				case UnindexedFieldURIType.contactsDepartment:
				{
					writer.WriteValue("contacts:Department");
					break;
				}
				// Third DisplayName in the switch, after folder and before persona; only the
				// prefix separates them.
				case UnindexedFieldURIType.contactsDisplayName:
				{
					writer.WriteValue("contacts:DisplayName");
					break;
				}
				case UnindexedFieldURIType.contactsDirectoryId:
				{
					writer.WriteValue("contacts:DirectoryId");
					break;
				}
				case UnindexedFieldURIType.contactsDirectReports:
				{
					writer.WriteValue("contacts:DirectReports");
					break;
				}
				// contacts:EmailAddresses and persona:EmailAddresses share a local name; persona
				// also has the singular EmailAddress.
				case UnindexedFieldURIType.contactsEmailAddresses:
				{
					writer.WriteValue("contacts:EmailAddresses");
					break;
				}
				// FileAs and FileAsMapping share a stem; persona has FileAs, FileAsId, FileAses
				// and FileAsIds, none of which end in Mapping.
				case UnindexedFieldURIType.contactsFileAs:
				{
					writer.WriteValue("contacts:FileAs");
					break;
				}
				case UnindexedFieldURIType.contactsFileAsMapping:
				{
					writer.WriteValue("contacts:FileAsMapping");
					break;
				}
				case UnindexedFieldURIType.contactsGeneration:
				{
					writer.WriteValue("contacts:Generation");
					break;
				}
				case UnindexedFieldURIType.contactsGivenName:
				{
					writer.WriteValue("contacts:GivenName");
					break;
				}
				// contacts:ImAddresses has a persona twin with the same local name, and persona
				// adds ImAddresses2 and ImAddresses3.
				case UnindexedFieldURIType.contactsImAddresses:
				{
					writer.WriteValue("contacts:ImAddresses");
					break;
				}
				case UnindexedFieldURIType.contactsInitials:
				{
					writer.WriteValue("contacts:Initials");
					break;
				}
				case UnindexedFieldURIType.contactsJobTitle:
				{
					writer.WriteValue("contacts:JobTitle");
					break;
				}
				// Manager and ManagerMailbox are separate strings; persona:Managers is the plural
				// form under another prefix.
				case UnindexedFieldURIType.contactsManager:
				{
					writer.WriteValue("contacts:Manager");
					break;
				}
				case UnindexedFieldURIType.contactsManagerMailbox:
				{
					writer.WriteValue("contacts:ManagerMailbox");
					break;
				}
				case UnindexedFieldURIType.contactsMiddleName:
				{
					writer.WriteValue("contacts:MiddleName");
					break;
				}
				case UnindexedFieldURIType.contactsMileage:
				{
					writer.WriteValue("contacts:Mileage");
					break;
				}
				case UnindexedFieldURIType.contactsMSExchangeCertificate:
				{
					writer.WriteValue("contacts:MSExchangeCertificate");
					break;
				}
				case UnindexedFieldURIType.contactsNickname:
				{
					writer.WriteValue("contacts:Nickname");
					break;
				}
				case UnindexedFieldURIType.contactsNotes:
				{
					writer.WriteValue("contacts:Notes");
					break;
				}
				case UnindexedFieldURIType.contactsOfficeLocation:
				{
					writer.WriteValue("contacts:OfficeLocation");
					break;
				}
				case UnindexedFieldURIType.contactsPhoneNumbers:
				{
					writer.WriteValue("contacts:PhoneNumbers");
					break;
				}
				// PhoneticFullName, PhoneticFirstName and PhoneticLastName share the Phonetic stem
				// and differ only in the final part.
				case UnindexedFieldURIType.contactsPhoneticFullName:
				{
					writer.WriteValue("contacts:PhoneticFullName");
					break;
				}
				case UnindexedFieldURIType.contactsPhoneticFirstName:
				{
					writer.WriteValue("contacts:PhoneticFirstName");
					break;
				}
				case UnindexedFieldURIType.contactsPhoneticLastName:
				{
					writer.WriteValue("contacts:PhoneticLastName");
					break;
				}
				// Photo and HasPicture are both contacts strings but use different words; neither
				// is derived from the other.
				case UnindexedFieldURIType.contactsPhoto:
				{
					writer.WriteValue("contacts:Photo");
					break;
				}
				case UnindexedFieldURIType.contactsPhysicalAddresses:
				{
					writer.WriteValue("contacts:PhysicalAddresses");
					break;
				}
				// PostalAddressIndex here and persona:PostalAddress differ in both prefix and
				// ending.
				case UnindexedFieldURIType.contactsPostalAddressIndex:
				{
					writer.WriteValue("contacts:PostalAddressIndex");
					break;
				}
				case UnindexedFieldURIType.contactsProfession:
				{
					writer.WriteValue("contacts:Profession");
					break;
				}
				case UnindexedFieldURIType.contactsSpouseName:
				{
					writer.WriteValue("contacts:SpouseName");
					break;
				}
				case UnindexedFieldURIType.contactsSurname:
				{
					writer.WriteValue("contacts:Surname");
					break;
				}
				case UnindexedFieldURIType.contactsWeddingAnniversary:
				{
					writer.WriteValue("contacts:WeddingAnniversary");
					break;
				}
				case UnindexedFieldURIType.contactsUserSMIMECertificate:
				{
					writer.WriteValue("contacts:UserSMIMECertificate");
					break;
				}
				case UnindexedFieldURIType.contactsHasPicture:
				{
					writer.WriteValue("contacts:HasPicture");
					break;
				}
				// distributionlist has a single case here and an all-lowercase prefix.
				case UnindexedFieldURIType.distributionlistMembers:
				{
					writer.WriteValue("distributionlist:Members");
					break;
				}
				// postitem likewise has a single case here, with an all-lowercase prefix.
				case UnindexedFieldURIType.postitemPostedTime:
				{
					writer.WriteValue("postitem:PostedTime");
					break;
				}
				// The conversation group has 39 cases. Fifteen local names come in pairs, X and
				// GlobalX, under the same conversation: prefix; Global is part of the local name,
				// not a separate prefix.
				case UnindexedFieldURIType.conversationConversationId:
				{
					writer.WriteValue("conversation:ConversationId");
					break;
				}
				// ConversationId and ConversationTopic have no Global partner here, although the
				// neighbouring Unique entries do.
				case UnindexedFieldURIType.conversationConversationTopic:
				{
					writer.WriteValue("conversation:ConversationTopic");
					break;
				}
				case UnindexedFieldURIType.conversationUniqueRecipients:
				{
					writer.WriteValue("conversation:UniqueRecipients");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalUniqueRecipients:
				{
					writer.WriteValue("conversation:GlobalUniqueRecipients");
					break;
				}
				case UnindexedFieldURIType.conversationUniqueUnreadSenders:
				{
					writer.WriteValue("conversation:UniqueUnreadSenders");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalUniqueUnreadSenders:
				{
					writer.WriteValue("conversation:GlobalUniqueUnreadSenders");
					break;
				}
				case UnindexedFieldURIType.conversationUniqueSenders:
				{
					writer.WriteValue("conversation:UniqueSenders");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalUniqueSenders:
				{
					writer.WriteValue("conversation:GlobalUniqueSenders");
					break;
				}
				// LastDeliveryTime and GlobalLastDeliveryTime form one of the paired entries;
				// LastModifiedTime further down stands alone.
				case UnindexedFieldURIType.conversationLastDeliveryTime:
				{
					writer.WriteValue("conversation:LastDeliveryTime");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalLastDeliveryTime:
				{
					writer.WriteValue("conversation:GlobalLastDeliveryTime");
					break;
				}
				case UnindexedFieldURIType.conversationCategories:
				{
					writer.WriteValue("conversation:Categories");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalCategories:
				{
					writer.WriteValue("conversation:GlobalCategories");
					break;
				}
				case UnindexedFieldURIType.conversationFlagStatus:
				{
					writer.WriteValue("conversation:FlagStatus");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalFlagStatus:
				{
					writer.WriteValue("conversation:GlobalFlagStatus");
					break;
				}
				case UnindexedFieldURIType.conversationHasAttachments:
				{
					writer.WriteValue("conversation:HasAttachments");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalHasAttachments:
				{
					writer.WriteValue("conversation:GlobalHasAttachments");
					break;
				}
				// HasIrm is written with only the first letter of Irm in upper case; GlobalHasIrm
				// keeps that casing after the Global prefix word.
				case UnindexedFieldURIType.conversationHasIrm:
				{
					writer.WriteValue("conversation:HasIrm");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalHasIrm:
				{
					writer.WriteValue("conversation:GlobalHasIrm");
					break;
				}
				// MessageCount and UnreadCount each have a Global form; folder:UnreadCount is a
				// different string under another prefix.
				case UnindexedFieldURIType.conversationMessageCount:
				{
					writer.WriteValue("conversation:MessageCount");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalMessageCount:
				{
					writer.WriteValue("conversation:GlobalMessageCount");
					break;
				}
				case UnindexedFieldURIType.conversationUnreadCount:
				{
					writer.WriteValue("conversation:UnreadCount");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalUnreadCount:
				{
					writer.WriteValue("conversation:GlobalUnreadCount");
					break;
				}
				case UnindexedFieldURIType.conversationSize:
				{
					writer.WriteValue("conversation:Size");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalSize:
				{
					writer.WriteValue("conversation:GlobalSize");
					break;
				}
				case UnindexedFieldURIType.conversationItemClasses:
				{
					writer.WriteValue("conversation:ItemClasses");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalItemClasses:
				{
					writer.WriteValue("conversation:GlobalItemClasses");
					break;
				}
				case UnindexedFieldURIType.conversationImportance:
				{
					writer.WriteValue("conversation:Importance");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalImportance:
				{
					writer.WriteValue("conversation:GlobalImportance");
					break;
				}
				// ItemIds and GlobalItemIds are paired, while DraftItemIds further down has no
				// Global form.
				case UnindexedFieldURIType.conversationItemIds:
				{
					writer.WriteValue("conversation:ItemIds");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalItemIds:
				{
					writer.WriteValue("conversation:GlobalItemIds");
					break;
				}
				// From here to HasClutter, only IconIndex has a Global partner; LastModifiedTime,
				// InstanceKey, Preview, NextPredictedAction, GroupingAction, DraftItemIds and
				// HasClutter each stand alone.
				case UnindexedFieldURIType.conversationLastModifiedTime:
				{
					writer.WriteValue("conversation:LastModifiedTime");
					break;
				}
				case UnindexedFieldURIType.conversationInstanceKey:
				{
					writer.WriteValue("conversation:InstanceKey");
					break;
				}
				case UnindexedFieldURIType.conversationPreview:
				{
					writer.WriteValue("conversation:Preview");
					break;
				}
				case UnindexedFieldURIType.conversationNextPredictedAction:
				{
					writer.WriteValue("conversation:NextPredictedAction");
					break;
				}
				case UnindexedFieldURIType.conversationGroupingAction:
				{
					writer.WriteValue("conversation:GroupingAction");
					break;
				}
				// IconIndex and GlobalIconIndex are the last paired entries in the group.
				case UnindexedFieldURIType.conversationIconIndex:
				{
					writer.WriteValue("conversation:IconIndex");
					break;
				}
				case UnindexedFieldURIType.conversationGlobalIconIndex:
				{
					writer.WriteValue("conversation:GlobalIconIndex");
					break;
				}
				case UnindexedFieldURIType.conversationDraftItemIds:
				{
					writer.WriteValue("conversation:DraftItemIds");
					break;
				}
				case UnindexedFieldURIType.conversationHasClutter:
				{
					writer.WriteValue("conversation:HasClutter");
					break;
				}
				// The persona group is the largest, with 83 cases. Many local names appear in both
				// singular and plural, for example DisplayName and DisplayNames, and each form has
				// its own case.
				case UnindexedFieldURIType.personaPersonaId:
				{
					writer.WriteValue("persona:PersonaId");
					break;
				}
				case UnindexedFieldURIType.personaPersonaType:
				{
					writer.WriteValue("persona:PersonaType");
					break;
				}
				// GivenName and Surname here are singular, with plural forms GivenNames and
				// Surnames further down; contacts has its own GivenName and Surname.
				case UnindexedFieldURIType.personaGivenName:
				{
					writer.WriteValue("persona:GivenName");
					break;
				}
				case UnindexedFieldURIType.personaCompanyName:
				{
					writer.WriteValue("persona:CompanyName");
					break;
				}
				case UnindexedFieldURIType.personaSurname:
				{
					writer.WriteValue("persona:Surname");
					break;
				}
				case UnindexedFieldURIType.personaDisplayName:
				{
					writer.WriteValue("persona:DisplayName");
					break;
				}
				// EmailAddress and EmailAddresses are separate strings, as are the numbered
				// Emails1 to Emails3 further down.
				case UnindexedFieldURIType.personaEmailAddress:
				{
					writer.WriteValue("persona:EmailAddress");
					break;
				}
				case UnindexedFieldURIType.personaFileAs:
				{
					writer.WriteValue("persona:FileAs");
					break;
				}
				case UnindexedFieldURIType.personaHomeCity:
				{
					writer.WriteValue("persona:HomeCity");
					break;
				}
				case UnindexedFieldURIType.personaCreationTime:
				{
					writer.WriteValue("persona:CreationTime");
					break;
				}
				case UnindexedFieldURIType.personaRelevanceScore:
				{
					writer.WriteValue("persona:RelevanceScore");
					break;
				}
				case UnindexedFieldURIType.personaWorkCity:
				{
					writer.WriteValue("persona:WorkCity");
					break;
				}
				case UnindexedFieldURIType.personaPersonaObjectStatus:
				{
					writer.WriteValue("persona:PersonaObjectStatus");
					break;
				}
				// FileAsId, FileAses and FileAsIds are three more strings alongside FileAs; the
				// plural of FileAs is spelled FileAses.
				case UnindexedFieldURIType.personaFileAsId:
				{
					writer.WriteValue("persona:FileAsId");
					break;
				}
				// DisplayNamePrefix becomes DisplayNamePrefixes in the plural, with the es ending,
				// not just an s.
				case UnindexedFieldURIType.personaDisplayNamePrefix:
				{
					writer.WriteValue("persona:DisplayNamePrefix");
					break;
				}
				case UnindexedFieldURIType.personaYomiCompanyName:
				{
					writer.WriteValue("persona:YomiCompanyName");
					break;
				}
				case UnindexedFieldURIType.personaYomiFirstName:
				{
					writer.WriteValue("persona:YomiFirstName");
					break;
				}
				case UnindexedFieldURIType.personaYomiLastName:
				{
					writer.WriteValue("persona:YomiLastName");
					break;
				}
				case UnindexedFieldURIType.personaTitle:
				{
					writer.WriteValue("persona:Title");
					break;
				}
				case UnindexedFieldURIType.personaEmailAddresses:
				{
					writer.WriteValue("persona:EmailAddresses");
					break;
				}
				case UnindexedFieldURIType.personaPhoneNumber:
				{
					writer.WriteValue("persona:PhoneNumber");
					break;
				}
				// ImAddress, ImAddresses, ImAddresses2 and ImAddresses3 form a series whose first
				// plural has no number, while Emails starts at Emails1.
				case UnindexedFieldURIType.personaImAddress:
				{
					writer.WriteValue("persona:ImAddress");
					break;
				}
				case UnindexedFieldURIType.personaImAddresses:
				{
					writer.WriteValue("persona:ImAddresses");
					break;
				}
				case UnindexedFieldURIType.personaImAddresses2:
				{
					writer.WriteValue("persona:ImAddresses2");
					break;
				}
				case UnindexedFieldURIType.personaImAddresses3:
				{
					writer.WriteValue("persona:ImAddresses3");
					break;
				}
				case UnindexedFieldURIType.personaFolderIds:
				{
					writer.WriteValue("persona:FolderIds");
					break;
				}
				case UnindexedFieldURIType.personaAttributions:
				{
					writer.WriteValue("persona:Attributions");
					break;
				}
				case UnindexedFieldURIType.personaDisplayNames:
				{
					writer.WriteValue("persona:DisplayNames");
					break;
				}
				case UnindexedFieldURIType.personaInitials:
				{
					writer.WriteValue("persona:Initials");
					break;
				}
				case UnindexedFieldURIType.personaFileAses:
				{
					writer.WriteValue("persona:FileAses");
					break;
				}
				case UnindexedFieldURIType.personaFileAsIds:
				{
					writer.WriteValue("persona:FileAsIds");
					break;
				}
				case UnindexedFieldURIType.personaDisplayNamePrefixes:
				{
					writer.WriteValue("persona:DisplayNamePrefixes");
					break;
				}
				case UnindexedFieldURIType.personaGivenNames:
				{
					writer.WriteValue("persona:GivenNames");
					break;
				}
				case UnindexedFieldURIType.personaMiddleNames:
				{
					writer.WriteValue("persona:MiddleNames");
					break;
				}
				case UnindexedFieldURIType.personaSurnames:
				{
					writer.WriteValue("persona:Surnames");
					break;
				}
				case UnindexedFieldURIType.personaGenerations:
				{
					writer.WriteValue("persona:Generations");
					break;
				}
				case UnindexedFieldURIType.personaNicknames:
				{
					writer.WriteValue("persona:Nicknames");
					break;
				}
				case UnindexedFieldURIType.personaYomiCompanyNames:
				{
					writer.WriteValue("persona:YomiCompanyNames");
					break;
				}
				case UnindexedFieldURIType.personaYomiFirstNames:
				{
					writer.WriteValue("persona:YomiFirstNames");
					break;
				}
				case UnindexedFieldURIType.personaYomiLastNames:
				{
					writer.WriteValue("persona:YomiLastNames");
					break;
				}
				// BusinessPhoneNumbers, HomePhones, MobilePhones and OtherPhones each have a form
				// with a 2 suffix, but AssistantPhoneNumbers, CallbackPhones and CarPhones have
				// none in this switch.
				case UnindexedFieldURIType.personaBusinessPhoneNumbers:
				{
					writer.WriteValue("persona:BusinessPhoneNumbers");
					break;
				}
				case UnindexedFieldURIType.personaBusinessPhoneNumbers2:
				{
					writer.WriteValue("persona:BusinessPhoneNumbers2");
					break;
				}
				case UnindexedFieldURIType.personaHomePhones:
				{
					writer.WriteValue("persona:HomePhones");
					break;
				}
				case UnindexedFieldURIType.personaHomePhones2:
				{
					writer.WriteValue("persona:HomePhones2");
					break;
				}
				case UnindexedFieldURIType.personaMobilePhones:
				{
					writer.WriteValue("persona:MobilePhones");
					break;
				}
				case UnindexedFieldURIType.personaMobilePhones2:
				{
					writer.WriteValue("persona:MobilePhones2");
					break;
				}
				case UnindexedFieldURIType.personaAssistantPhoneNumbers:
				{
					writer.WriteValue("persona:AssistantPhoneNumbers");
					break;
				}
				case UnindexedFieldURIType.personaCallbackPhones:
				{
					writer.WriteValue("persona:CallbackPhones");
					break;
				}
				case UnindexedFieldURIType.personaCarPhones:
				{
					writer.WriteValue("persona:CarPhones");
					break;
				}
				case UnindexedFieldURIType.personaHomeFaxes:
				{
					writer.WriteValue("persona:HomeFaxes");
					break;
				}
				case UnindexedFieldURIType.personaOrganizationMainPhones:
				{
					writer.WriteValue("persona:OrganizationMainPhones");
					break;
				}
				case UnindexedFieldURIType.personaOtherFaxes:
				{
					writer.WriteValue("persona:OtherFaxes");
					break;
				}
				// OtherTelephones and OtherPhones2 use different stems, so neither is the numbered
				// form of the other; OtherPhones without a suffix has no case.
				case UnindexedFieldURIType.personaOtherTelephones:
				{
					writer.WriteValue("persona:OtherTelephones");
					break;
				}
				case UnindexedFieldURIType.personaOtherPhones2:
				{
					writer.WriteValue("persona:OtherPhones2");
					break;
				}
				case UnindexedFieldURIType.personaPagers:
				{
					writer.WriteValue("persona:Pagers");
					break;
				}
				case UnindexedFieldURIType.personaRadioPhones:
				{
					writer.WriteValue("persona:RadioPhones");
					break;
				}
				case UnindexedFieldURIType.personaTelexNumbers:
				{
					writer.WriteValue("persona:TelexNumbers");
					break;
				}
				case UnindexedFieldURIType.personaWorkFaxes:
				{
					writer.WriteValue("persona:WorkFaxes");
					break;
				}
				// Numbering for Emails starts at 1 and runs to 3, unlike the ImAddresses series.
				case UnindexedFieldURIType.personaEmails1:
				{
					writer.WriteValue("persona:Emails1");
					break;
				}
				case UnindexedFieldURIType.personaEmails2:
				{
					writer.WriteValue("persona:Emails2");
					break;
				}
				case UnindexedFieldURIType.personaEmails3:
				{
					writer.WriteValue("persona:Emails3");
					break;
				}
				case UnindexedFieldURIType.personaBusinessHomePages:
				{
					writer.WriteValue("persona:BusinessHomePages");
					break;
				}
				// School is singular among a run of plural persona names, and its plural School
				// does not appear.
				case UnindexedFieldURIType.personaSchool:
				{
					writer.WriteValue("persona:School");
					break;
				}
				case UnindexedFieldURIType.personaPersonalHomePages:
				{
					writer.WriteValue("persona:PersonalHomePages");
					break;
				}
				case UnindexedFieldURIType.personaOfficeLocations:
				{
					writer.WriteValue("persona:OfficeLocations");
					break;
				}
				case UnindexedFieldURIType.personaBusinessAddresses:
				{
					writer.WriteValue("persona:BusinessAddresses");
					break;
				}
				case UnindexedFieldURIType.personaHomeAddresses:
				{
					writer.WriteValue("persona:HomeAddresses");
					break;
				}
				case UnindexedFieldURIType.personaOtherAddresses:
				{
					writer.WriteValue("persona:OtherAddresses");
					break;
				}
				case UnindexedFieldURIType.personaTitles:
				{
					writer.WriteValue("persona:Titles");
					break;
				}
				case UnindexedFieldURIType.personaDepartments:
				{
					writer.WriteValue("persona:Departments");
					break;
				}
				case UnindexedFieldURIType.personaCompanyNames:
				{
					writer.WriteValue("persona:CompanyNames");
					break;
				}
				case UnindexedFieldURIType.personaManagers:
				{
					writer.WriteValue("persona:Managers");
					break;
				}
				case UnindexedFieldURIType.personaAssistantNames:
				{
					writer.WriteValue("persona:AssistantNames");
					break;
				}
				case UnindexedFieldURIType.personaProfessions:
				{
					writer.WriteValue("persona:Professions");
					break;
				}
				case UnindexedFieldURIType.personaSpouseNames:
				{
					writer.WriteValue("persona:SpouseNames");
					break;
				}
				case UnindexedFieldURIType.personaHobbies:
				{
					writer.WriteValue("persona:Hobbies");
					break;
				}
				case UnindexedFieldURIType.personaWeddingAnniversaries:
				{
					writer.WriteValue("persona:WeddingAnniversaries");
					break;
				}
				case UnindexedFieldURIType.personaBirthdays:
				{
					writer.WriteValue("persona:Birthdays");
					break;
				}
				case UnindexedFieldURIType.personaChildren:
				{
					writer.WriteValue("persona:Children");
					break;
				}
				case UnindexedFieldURIType.personaLocations:
				{
					writer.WriteValue("persona:Locations");
					break;
				}
				case UnindexedFieldURIType.personaExtendedProperties:
				{
					writer.WriteValue("persona:ExtendedProperties");
					break;
				}
				// PostalAddress is singular, while BusinessAddresses, HomeAddresses and
				// OtherAddresses are plural; each form has its own case.
				case UnindexedFieldURIType.personaPostalAddress:
				{
					writer.WriteValue("persona:PostalAddress");
					break;
				}
				// Last matched case; any enum value not listed above falls through to the default
				// branch.
				case UnindexedFieldURIType.personaBodies:
				{
					writer.WriteValue("persona:Bodies");
					break;
				}
				// Reached for any value without a case, such as an integer cast to the enum that
				// matches no listed member; nothing has been written at that point.
				default:
				{
					// The first argument names the parameter and the second is the message.
					// string.Format calls the enum's ToString, so a defined member prints its name
					// and an integer with no name prints as the number, for example 5000 gives
					// Argument value '5000' is out of range of valid values.
					throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
				}
			}
		}
	}
}
