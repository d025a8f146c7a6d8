using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal class DeclineItem : MeetingRegistrationResponseObject
	{
	}

	internal class CreateAttachmentType : GZY
	{
		public EwsAttachment[] Attachments;
		public ItemId ParentItemId;
	}

	internal class EmailAddressAttributedValue
	{
		public string[] Attributions;
		public object Value;
	}

	internal class RemoveDistributionGroupFromImListResponse : ResponseMessage
	{
	}

	internal class FindFolderType : BaseRequest
	{
		public BaseFolderId[] ParentFolderIds;
		public Restriction Restriction;
		public object Traversal;
		public object PageView;
		public ResponseShape FolderShape;
	}

	internal class RemoveContactFromImListType : BaseRequest
	{
		public ItemId ContactId;
	}

	internal class ConvertIdType : BaseRequest
	{
		public AlternateIdBase[] SourceIds;
		public IdFormatType DestinationFormat;
	}

	internal class RecurringMasterItemIdRanges : ItemId
	{
		public OccurrencesRange[] Ranges;
	}

	internal class OnlineMeetingSettings
	{
		public OnlineMeetingAccessLevelType AccessLevel;
		public LobbyBypassType LobbyBypass;
		public PresentersType Presenters;
	}

	internal class SearchMailboxesType : GZY
	{
		public SearchPageDirectionType PageDirection;
		public object SortBy;
		public object PreviewItemResponseShape;
		public bool Deduplication;
		public string Language;
		public SearchResultType ResultType;
		public string PageItemReference;
		public bool DeduplicationSpecified;
		public bool PageDirectionSpecified;
		public int PageSize;
		public MailboxQuery[] SearchQueries;
		public bool PageSizeSpecified;
	}

	internal class BaseCalendarItemStateDefinition
	{
	}

	internal class DirectoryEntity
	{
		public object LegacyDn;
		public object ExternalDirectoryObjectId;
	}

	internal class Item
	{
		public String ItemClass;
		public bool IsDraftSpecified;
		public EffectiveRights EffectiveRights;
		public bool IsClutter;
		public ImportanceChoicesType Importance;
		public DateTime ReminderNextTime;
		public DateTime RetentionDate;
		public ItemId ItemId;
		public bool HasAttachments;
		public bool NextPredictedActionSpecified;
		public MimeContent MimeContent;
		public String InReplyTo;
		public String DisplayTo;
		public PredictedMessageActionType NextPredictedAction;
		public DateTime DateTimeCreated;
		public Flag Flag;
		public bool ReminderNextTimeSpecified;
		public bool RetentionDateSpecified;
		public InternetMessageHeader[] InternetMessageHeaders;
		public String WebClientEditFormQueryString;
		public IconIndexType IconIndex;
		public bool ReminderDueBySpecified;
		public EntityExtractionResult EntityExtractionResult;
		public string[] Categories;
		public bool ReminderIsSetSpecified;
		public RetentionTag ArchiveTag;
		public SensitivityChoicesType Sensitivity;
		public bool IsFromMeSpecified;
		public DateTime LastModifiedTime;
		public bool BlockStatus;
		public bool IsUnmodified;
		public bool IsAssociatedSpecified;
		public bool HasBlockedImagesSpecified;
		public DateTime DateTimeReceived;
		public DateTime DateTimeSent;
		public ItemId ConversationId;
		public bool IconIndexSpecified;
		public bool ImportanceSpecified;
		public String DisplayCc;
		public RightsManagementLicenseData RightsManagementLicenseData;
		public bool DateTimeReceivedSpecified;
		public bool DateTimeSentSpecified;
		public Body UniqueBody;
		public FolderId ParentFolderId;
		public bool IsDraft;
		public String Culture;
		public PredictedActionReasonType[] PredictedActionReasons;
		public bool ReminderIsSet;
		public RetentionTag PolicyTag;
		public Body Body;
		public bool IsResendSpecified;
		public bool IsAssociated;
		public bool HasBlockedImages;
		public bool SensitivitySpecified;
		public bool IsResend;
		public bool LastModifiedTimeSpecified;
		public bool BlockStatusSpecified;
		public bool DateTimeCreatedSpecified;
		public byte[] StoreEntryId;
		public String Subject;
		public bool IsFromMe;
		public String LastModifiedName;
		public bool IsClutterSpecified;
		public EwsAttachment[] Attachments;
		public bool IsUnmodifiedSpecified;
		public String WebClientReadFormQueryString;
		public Body TextBody;
		public int Size;
		public ResponseObject[] ResponseObjects;
		public byte[] InstanceKey;
		public bool IsSubmitted;
		public bool HasAttachmentsSpecified;
		public PredictedMessageActionType GroupingAction;
		public String ReminderMinutesBeforeStart;
		public String Preview;
		public bool IsSubmittedSpecified;
		public ExtendedProperty[] ExtendedProperties;
		public bool GroupingActionSpecified;
		public bool SizeSpecified;
		public DateTime ReminderDueBy;
		public Body NormalizedBody;
	}

	internal class DailyRecurrence : IntervalRecurrencePatternBase
	{
	}

	internal class ContactsView : BasePaging
	{
		public object FinalName;
		public object InitialName;
	}

	internal class UrlEntity : ExtractedEntity
	{
		public string Url;
	}

	internal class CreateItemType : BaseRequest
	{
		public object SendMeetingInvitations;
		public TargetFolderId SavedItemFolderId;
		public bool SendMeetingInvitationsSpecified;
		public ArrayOfItems Items;
		public object MessageDisposition;
		public bool MessageDispositionSpecified;
	}

	internal class GetAppManifestsResponse : ResponseMessage
	{
		public byte[][] Manifests;
	}

	internal class EwsEmailAddress : BaseRequest
	{
		public MailboxTypeType MailboxType;
		public string EmailAddress;
		public string Name;
		public ItemId ItemId;
		public string RoutingType;
		public string OriginalDisplayName;
		public bool MailboxTypeSpecified;
	}

	internal class BHY : BaseRequest
	{
	}

	internal class DisconnectPhoneCallType : GZY
	{
		public object PhoneCallId;
	}

	internal class RecognitionResult
	{
		public string Result;
	}

	internal class AcceptSharingInvitation : ReferenceItemResponse
	{
	}

	internal class CreateUserConfigurationType : BaseRequest
	{
		public UserConfiguration UserConfiguration;
	}

	internal class EmailAddress
	{
		public string Address;
		public string Name;
		public string RoutingType;
	}

	internal class FolderChangeDescriptionType : ChangeDescriptionType
	{
	}

	internal class ItemAttachment : EwsAttachment
	{
		public Item Item;
	}

	internal class GetClientIntentResponse : ResponseMessage
	{
		public ClientIntent ClientIntent;
	}

	internal class Period
	{
		public string Name;
		public string Bias;
		public string Id;
	}

	internal class CreateUMCallDataRecordType : GZY
	{
		public CDRData CDRData;
	}

	internal class CancelCalendarItem : SmartResponse
	{
	}

	internal class ResolveNamesType : GZY
	{
		public BaseFolderId[] ParentFolderIds;
		public object ContactDataShape;
		public object UnresolvedEntry;
		public object SearchScope;
		public bool ContactDataShapeSpecified;
		public object ReturnFullContactData;
	}

	internal class DistinguishedFolderId : BaseFolderId
	{
		public string ChangeKey;
		public DistinguishedFolderIdNameType Id;
		public EwsEmailAddress Mailbox;
	}

	internal class RetentionPolicyTag
	{
		public ElcFolderType Type;
		public string RetentionId;
		public string DisplayName;
		public string Description;
		public int RetentionPeriod;
		public bool OptedInto;
		public bool IsVisible;
		public RetentionActionType RetentionAction;
		public bool IsArchive;
	}

	internal class CopyFolderType : BaseMoveCopyFolderType
	{
	}

	internal class SetImListMigrationCompletedType : BaseRequest
	{
		public bool ImListMigrationCompleted;
	}

	internal class UpdateDelegateType : BaseDelegateType
	{
		public DelegateUser[] DelegateUsers;
		public DeliverMeetingRequestsType DeliverMeetingRequests;
		public bool DeliverMeetingRequestsSpecified;
	}

	internal class OccurrenceItemId : BaseItemId
	{
		public string RecurringMasterId;
		public string ChangeKey;
		public int InstanceIndex;
	}

	internal class RecurringTimeTransition : Transition
	{
		public int Month;
		public string TimeOffset;
	}

	internal class GetNonIndexableItemStatisticsType : GZY
	{
		public string[] Mailboxes;
		public bool SearchArchiveOnly;
		public bool SearchArchiveOnlySpecified;
	}

	internal class DeleteFolderResponse : BaseResponseMessage
	{
	}

	internal class GetConversationItemsResponseMessage : ResponseMessage
	{
		public Conversation Conversation;
	}

	internal class IntervalRecurrencePatternBase : RecurrencePatternBase
	{
		public int Interval;
	}

	internal class SetItemFieldType : ItemChangeDescriptionType
	{
		public object Item;
	}

	internal class SmartResponse : SmartResponseBase
	{
		public Body NewBodyContent;
	}

	internal class GetPasswordExpirationDateType : GZY
	{
		public object MailboxSmtpAddress;
	}

	internal class AddressListId : BaseFolderId
	{
		public string Id;
	}

	internal class GetUserRetentionPolicyTagsResponse : ResponseMessage
	{
		public RetentionPolicyTag[] RetentionPolicyTags;
	}

	internal class BaseMoveCopyFolderType : BaseRequest
	{
		public BaseFolderId[] FolderIds;
		public TargetFolderId ToFolderId;
	}

	internal class GetUserRetentionPolicyTagsType : BaseRequest
	{
	}

	internal class BaseDelegateType : BaseRequest
	{
		public EwsEmailAddress Mailbox;
	}

	internal class RecurringMasterItemId : BaseItemId
	{
		public string ChangeKey;
		public string OccurrenceId;
	}

	internal class TransitionTarget
	{
		public string Value;
		public TransitionTargetKindType Kind;
	}

	internal class GetNonIndexableItemDetailsType : GZY
	{
		public SearchPageDirectionType PageDirection;
		public string[] Mailboxes;
		public bool SearchArchiveOnly;
		public string PageItemReference;
		public bool SearchArchiveOnlySpecified;
		public bool PageDirectionSpecified;
		public int PageSize;
		public bool PageSizeSpecified;
	}

	internal class ClientExtension
	{
		public bool IsAvailableSpecified;
		public string MarketplaceAssetId;
		public byte[] Manifest;
		public string[] SpecificUsers;
		public string AppStatus;
		public bool ScopeSpecified;
		public bool IsMandatorySpecified;
		public bool ProvidedToSpecified;
		public string MarketplaceContentMarket;
		public ClientExtensionTypeType Type;
		public bool IsAvailable;
		public bool IsEnabledByDefaultSpecified;
		public bool IsEnabledByDefault;
		public bool IsMandatory;
		public ClientExtensionProvidedToType ProvidedTo;
		public bool TypeSpecified;
		public string Etoken;
		public ClientExtensionScopeType Scope;
	}

	internal class RecurrencePatternBase
	{
	}

	internal class DeleteItemFieldType : ItemChangeDescriptionType
	{
	}

	internal class AddressEntity : ExtractedEntity
	{
		public string Address;
		public object property_Address;
	}

	internal class ArchiveItemType : BaseRequest
	{
		public TargetFolderId ArchiveSourceFolderId;
		public BaseItemId[] ItemIds;
	}

	internal class AddNewTelUriContactToGroupResponse : ResponseMessage
	{
		public Persona Persona;
	}

	internal class PathToIndexedField : BasePathToElement
	{
		public string FieldIndex;
		public DictionaryURIType FieldURI;
	}

	internal class ServerVersionInfo : SoapHeader
	{
		public bool MajorVersionSpecified;
		public bool MinorVersionSpecified;
		public bool MinorBuildNumberSpecified;
		public string Version;
		public int MajorVersion;
		public bool MajorBuildNumberSpecified;
		public int MajorBuildNumber;
		public int MinorVersion;
		public int MinorBuildNumber;
	}

	internal class UninstallAppType : BaseRequest
	{
		public string ID;
	}

	internal class CreateManagedFolderType : GZY
	{
		public string[] FolderNames;
		public EwsEmailAddress Mailbox;
	}

	internal class AudioMetricsAverages
	{
		public AudioMetricsAverage PercentPacketLoss;
		public AudioMetricsAverage NMOSDegradation;
		public AudioMetricsAverage NMOS;
		public AudioMetricsAverage BurstLossDuration;
		public AudioMetricsAverage Jitter;
		public long TotalAudioQualityCallsSampled;
		public AudioMetricsAverage RoundTrip;
	}

	internal class MeetingRequest : MeetingMessage
	{
		public LegacyFreeBusyType LegacyFreeBusyStatus;
		public bool StartWallClockSpecified;
		public string Duration;
		public Attendee[] RequiredAttendees;
		public DateTime Start;
		public CalendarItemTypeType CalendarItemType;
		public bool ConferenceTypeSpecified;
		public string MeetingWorkspaceUrl;
		public int AdjacentMeetingCount;
		public DateTime OriginalStart;
		public bool IsOnlineMeetingSpecified;
		public ChangeHighlights ChangeHighlights;
		public bool ConflictingMeetingCountSpecified;
		public bool MeetingRequestWasSent;
		public OccurrenceInfo LastOccurrence;
		public Attendee[] OptionalAttendees;
		public bool StartSpecified;
		public MeetingRequestTypeType MeetingRequestType;
		public bool AllowNewTimeProposal;
		public bool IsCancelledSpecified;
		public bool AppointmentStateSpecified;
		public ResponseTypeType MyResponseType;
		public TimeZoneDefinition StartTimeZone;
		public SingleRecipient Organizer;
		public int ConferenceType;
		public string Location;
		public bool EndWallClockSpecified;
		public DateTime AppointmentReplyTime;
		public bool IsMeetingSpecified;
		public LegacyFreeBusyType IntendedFreeBusyStatus;
		public bool AppointmentSequenceNumberSpecified;
		public bool IsRecurring;
		public Recurrence Recurrence;
		public int ConflictingMeetingCount;
		public bool EndSpecified;
		public bool CalendarItemTypeSpecified;
		public bool IsOnlineMeeting;
		public bool IsRecurringSpecified;
		public OccurrenceInfo FirstOccurrence;
		public bool IsAllDayEventSpecified;
		public DateTime StartWallClock;
		public ArrayOfItems AdjacentMeetings;
		public bool MyResponseTypeSpecified;
		public TimeZoneDefinition EndTimeZone;
		public bool IsMeeting;
		public string EndTimeZoneId;
		public int AppointmentSequenceNumber;
		public string When;
		public string StartTimeZoneId;
		public bool AppointmentReplyTimeSpecified;
		public bool MeetingRequestWasSentSpecified;
		public OccurrenceInfo[] ModifiedOccurrences;
		public bool LegacyFreeBusyStatusSpecified;
		public DateTime EndWallClock;
		public string TimeZone;
		public bool IsCancelled;
		public bool IntendedFreeBusyStatusSpecified;
		public int AppointmentState;
		public DeletedOccurrence[] DeletedOccurrences;
		public bool OriginalStartSpecified;
		public string NetShowUrl;
		public bool AdjacentMeetingCountSpecified;
		public Attendee[] Resources;
		public DateTime End;
		public bool MeetingRequestTypeSpecified;
		public bool AllowNewTimeProposalSpecified;
		public bool IsAllDayEvent;
		public AnnotatedPostalAddress EnhancedLocation;
		public ArrayOfItems ConflictingMeetings;
		public MeetingTimeZone MeetingTimeZone;
	}

	internal class GetRoomsType : GZY
	{
		public object RoomList;
	}

	internal class DeleteRuleOperationType : RuleOperationType
	{
		public string RuleId;
	}

	internal class BaseGroupBy
	{
		public SortDirectionType Order;
	}

	internal class VotingOptionData
	{
		public SendPromptType SendPrompt;
		public string DisplayName;
		public bool SendPromptSpecified;
	}

	internal class NumberedRecurrence : RecurrenceRangeBase
	{
		public int NumberOfOccurrences;
	}

	internal class EZY : GZY
	{
	}

	internal class EmailAddressEntity : ExtractedEntity
	{
		public string EmailAddress;
	}

	internal class GetItemType : GZY
	{
		public ItemShape ItemShape;
		public BaseItemId[] ItemIds;
	}

	internal class FCY : ResponseMessage
	{
	}

	internal class PersonaPhoneNumber
	{
		public string Type;
		public string Number;
	}

	internal class GetClientExtensionType : BaseRequest
	{
		public object UserParameters;
		public bool IsDebug;
		public bool IsDebugSpecified;
		public string[] RequestedExtensionIds;
	}

	internal class GetPhoneCallInformationType : GZY
	{
		public object PhoneCallId;
	}

	internal class StartFindInGALSpeechRecognitionResponse : ResponseMessage
	{
		public RecognitionId RecognitionId;
	}

	internal class SuppressReadReceipt : ReferenceItemResponse
	{
	}

	internal class GetSharingFolderType : BaseRequest
	{
		public SharingDataType DataType;
		public string SharedFolderId;
		public string SmtpAddress;
		public bool DataTypeSpecified;
	}

	internal class MailboxDataType
	{
		public bool ExcludeConflictsSpecified;
		public object AttendeeType;
		public EmailAddress Email;
		public bool ExcludeConflicts;
	}

	internal class AppendToFolderFieldType : FolderChangeDescriptionType
	{
		public object Folder;
	}

	internal class CalendarItem : Item
	{
		public LegacyFreeBusyType LegacyFreeBusyStatus;
		public bool StartWallClockSpecified;
		public string Duration;
		public Attendee[] RequiredAttendees;
		public DateTime Start;
		public bool ConferenceTypeSpecified;
		public string MeetingWorkspaceUrl;
		public int AdjacentMeetingCount;
		public DateTime OriginalStart;
		public bool IsOnlineMeetingSpecified;
		public bool ConflictingMeetingCountSpecified;
		public bool MeetingRequestWasSent;
		public bool IsOrganizerSpecified;
		public OccurrenceInfo LastOccurrence;
		public Attendee[] OptionalAttendees;
		public bool StartSpecified;
		public bool AllowNewTimeProposal;
		public bool IsCancelledSpecified;
		public string JoinOnlineMeetingUrl;
		public bool AppointmentStateSpecified;
		public ResponseTypeType MyResponseType;
		public bool RecurrenceIdSpecified;
		public TimeZoneDefinition StartTimeZone;
		public SingleRecipient Organizer;
		public bool DateTimeStampSpecified;
		public int ConferenceType;
		public string Location;
		public bool EndWallClockSpecified;
		public DateTime AppointmentReplyTime;
		public bool IsMeetingSpecified;
		public LegacyFreeBusyType IntendedFreeBusyStatus;
		public bool AppointmentSequenceNumberSpecified;
		public bool IsRecurring;
		public OnlineMeetingSettings OnlineMeetingSettings;
		public Recurrence Recurrence;
		public int ConflictingMeetingCount;
		public bool EndSpecified;
		public bool IsOnlineMeeting;
		public bool IsRecurringSpecified;
		public bool IsOrganizer;
		public OccurrenceInfo FirstOccurrence;
		public bool IsAllDayEventSpecified;
		public DateTime StartWallClock;
		public ArrayOfItems AdjacentMeetings;
		public bool MyResponseTypeSpecified;
		public DateTime DateTimeStamp;
		public TimeZoneDefinition EndTimeZone;
		public bool IsMeeting;
		public string EndTimeZoneId;
		public int AppointmentSequenceNumber;
		public string When;
		public string StartTimeZoneId;
		public bool AppointmentReplyTimeSpecified;
		public bool MeetingRequestWasSentSpecified;
		public OccurrenceInfo[] ModifiedOccurrences;
		public bool LegacyFreeBusyStatusSpecified;
		public DateTime EndWallClock;
		public string TimeZone;
		public bool IsCancelled;
		public bool IntendedFreeBusyStatusSpecified;
		public int AppointmentState;
		public CalendarItemTypeType CalendarItemType;
		public string UID;
		public DeletedOccurrence[] DeletedOccurrences;
		public bool OriginalStartSpecified;
		public string NetShowUrl;
		public bool IsResponseRequested;
		public bool AdjacentMeetingCountSpecified;
		public Attendee[] Resources;
		public DateTime End;
		public bool AllowNewTimeProposalSpecified;
		public bool IsAllDayEvent;
		public AnnotatedPostalAddress EnhancedLocation;
		public bool IsResponseRequestedSpecified;
		public ArrayOfItems ConflictingMeetings;
		public bool CalendarItemTypeSpecified;
		public DateTime RecurrenceId;
		public MeetingTimeZone MeetingTimeZone;
	}

	internal class ClientIntent
	{
		public bool WouldRepair;
		public int Intent;
		public ItemId ItemId;
		public bool PredictedActionSpecified;
		public int ItemVersion;
		public ClientIntentMeetingInquiryActionType PredictedAction;
	}

	internal class TransitionsGroup
	{
		public string Id;
		public Transition[] Transitions;
	}

	internal class CompleteFindInGALSpeechRecognitionType : BaseRequest
	{
		public RecognitionId RecognitionId;
		public byte[] AudioData;
	}

	internal class Flag
	{
		public DateTime DueDate;
		public DateTime StartDate;
		public FlagStatusType FlagStatus;
		public DateTime CompleteDate;
		public bool StartDateSpecified;
		public bool CompleteDateSpecified;
		public bool DueDateSpecified;
		public bool property_CompleteDateSet;
		public bool property_DueDateSet;
		public bool property_StartDateSet;
	}

	internal class FindConversationType : GZY
	{
		public bool TraversalSpecified;
		public bool MailboxScopeSpecified;
		public ViewFilterType ViewFilter;
		public FieldOrderType[] SortOrder;
		public object Traversal;
		public MailboxSearchLocationType MailboxScope;
		public object ConversationShape;
		public object PageView;
		public TargetFolderId ParentFolderId;
		public bool ViewFilterSpecified;
		public QueryString QueryString;
	}

	internal class AddImGroupResponse : ResponseMessage
	{
		public ImGroup ImGroup;
	}

	internal class BasePathToElement
	{
	}

	internal class Sid
	{
		public string Value;
	}

	internal class AddNewTelUriContactToGroupType : BaseRequest
	{
		public string TelUriAddress;
		public string ImContactSipUriAddress;
		public ItemId GroupId;
		public string ImTelephoneNumber;
	}

	internal class GetEventsType : BaseRequest
	{
		public string Watermark;
		public string SubscriptionId;
	}

	internal class GMW : ResponseMessage
	{
	}

	internal class MeetingMessage : Message
	{
		public bool IsOrganizerSpecified;
		public bool IsDelegatedSpecified;
		public bool RecurrenceIdSpecified;
		public bool HasBeenProcessedSpecified;
		public bool DateTimeStampSpecified;
		public bool ResponseTypeSpecified;
		public ItemId AssociatedCalendarItemId;
		public bool IsOrganizer;
		public object IsDelegated;
		public object DateTimeStamp;
		public object ResponseType;
		public object IsOutOfDate;
		public string UID;
		public bool IsOutOfDateSpecified;
		public object RecurrenceId;
		public object HasBeenProcessed;
	}

	internal class GetServiceConfigurationType : GZY
	{
		public object ActingAs;
		public ServiceConfigurationType[] RequestedConfiguration;
		public object ConfigurationRequestDetails;
	}

	internal class ConversationRequestType
	{
		public byte[] SyncState;
		public ItemId ConversationId;
	}

	internal class QueryString
	{
		public bool ReturnHighlightTermsSpecified;
		public bool ResetCacheSpecified;
		public bool ResetCache;
		public bool ReturnDeletedItemsSpecified;
		public bool ReturnHighlightTerms;
		public string Value;
		public bool ReturnDeletedItems;
	}

	internal class SingleRecipient
	{
		public EwsEmailAddress Mailbox;
	}

	internal class DailyRegeneratingPattern : RegeneratingPatternBase
	{
	}

	internal class GZY : BaseRequest
	{
	}

	internal class ContactEntity : ExtractedEntity
	{
		public string ContactString;
		public PhoneNumber[] PhoneNumbers;
		public string[] Urls;
		public string PersonName;
		public string BusinessName;
		public string[] EmailAddresses;
		public string[] Addresses;
	}

	internal class DeleteItemType : BaseRequest
	{
		public object SendMeetingCancellations;
		public bool AffectedTaskOccurrencesSpecified;
		public bool SuppressReadReceipts;
		public AffectedTaskOccurrencesType AffectedTaskOccurrences;
		public bool SendMeetingCancellationsSpecified;
		public DisposalType DeleteType;
		public bool SuppressReadReceiptsSpecified;
		public BaseItemId[] ItemIds;
	}

	internal class InstallAppResponse : ResponseMessage
	{
	}

	internal class BodyContentAttributedValue
	{
		public string[] Attributions;
		public object Value;
	}

	internal class ManagementRoleType : SoapHeader
	{
		public string[] ApplicationRoles;
		public string[] UserRoles;
	}

	internal class GetAppManifestsType : BaseRequest
	{
	}

	internal class GetUMPromptNamesType : GZY
	{
		public object HoursElapsedSinceLastModified;
		public object ConfigurationObject;
	}

	internal class AudioQuality
	{
		public float NMOSDegradationJitter;
		public float NMOSDegradation;
		public float NMOS;
		public float PacketLoss;
		public string AudioCodec;
		public float NMOSDegradationPacketLoss;
		public float BurstDensity;
		public float RoundTrip;
		public float Jitter;
		public float BurstDuration;
	}

	internal class TaskRecurrence
	{
		public RecurrenceRangeBase Range;
		public RecurrencePatternBase Pattern;
		public object property_Recurrence;
		public object property_RecurrenceRange;
	}

	internal class UpdateUserConfigurationType : GZY
	{
		public object UserConfiguration;
	}

	internal class ReminderItemActionType
	{
		public ItemId ItemId;
		public object ActionType;
		public string NewReminderTime;
	}

	internal class ChangeDescriptionType
	{
		public BasePathToElement Path;
	}

	internal class EwsAttachment
	{
		public string ContentId;
		public string Name;
		public AttachmentId AttachmentId;
		public int Size;
		public bool IsInline;
		public bool IsInlineSpecified;
		public string ContentType;
		public DateTime LastModifiedTime;
		public bool SizeSpecified;
		public string ContentLocation;
		public bool LastModifiedTimeSpecified;
	}

	internal class ResponseMessage
	{
		public int DescriptiveLinkKey;
		public ResponseCodeType ResponseCode;
		public string MessageText;
		public MessageXml MessageXml;
		public bool ResponseCodeSpecified;
		public ResponseClassType ResponseClass;
		public bool DescriptiveLinkKeySpecified;
	}

	internal class MeetingTimeZone
	{
		public string TimeZoneName;
		public TimeChange Standard;
		public string BaseOffset;
		public TimeChange Daylight;
	}

	internal class HZY : GZY
	{
	}

	internal class MeetingSuggestion : ExtractedEntity
	{
		public DateTime EndTime;
		public EmailUser[] Attendees;
		public string Subject;
		public string Location;
		public bool StartTimeSpecified;
		public bool EndTimeSpecified;
		public string MeetingString;
		public DateTime StartTime;
	}

	internal class UpdateItemType : GZY
	{
		public TargetFolderId SavedItemFolderId;
		public ItemChangeType[] ItemChanges;
		public object SendMeetingInvitationsOrCancellations;
		public bool SuppressReadReceipts;
		public bool SendMeetingInvitationsOrCancellationsSpecified;
		public object ConflictResolution;
		public bool SuppressReadReceiptsSpecified;
		public object MessageDisposition;
		public bool MessageDispositionSpecified;
	}

	internal class GetAppMarketplaceUrlResponse : ResponseMessage
	{
		public string AppMarketplaceUrl;
	}

	internal class BaseRequest
	{
	}

	internal class SetClientExtensionType : BaseRequest
	{
		public SetClientExtensionAction[] Actions;
	}

	internal class DeleteUMPromptsType : GZY
	{
		public object ConfigurationObject;
		public string[] PromptNames;
	}

	internal class CompleteFindInGALSpeechRecognitionResponse : ResponseMessage
	{
		public RecognitionResult RecognitionResult;
	}

	internal class ReferenceItemResponse : ResponseObject
	{
	}

	internal class DeleteUserConfigurationType : BaseRequest
	{
		public object UserConfigurationName;
	}

	internal class FreeBusyViewOptionsType
	{
		public object RequestedView;
		public int MergedFreeBusyIntervalInMinutes;
		public Duration TimeWindow;
		public bool MergedFreeBusyIntervalInMinutesSpecified;
		public bool RequestedViewSpecified;
	}

	internal class AppendToItemFieldType : ItemChangeDescriptionType
	{
		public object Item;
	}

	internal class ReferenceAttachment : EwsAttachment
	{
		public string AttachLongPathName;
	}

	internal class UnifiedMessagingResponse : ResponseMessage
	{
		public bool IsMailboxQuotaExceeded;
		public byte[] Greeting;
		public bool IsOOF;
		public UMMailboxTranscriptionEnabledSetting IsTranscriptionEnabledInMailboxConfig;
		public string GreetingName;
		public bool TaskTimedOut;
	}

	internal class TimeZoneDefinition
	{
		public string Id;
		public TransitionsGroup[] TransitionsGroups;
		public Period[] Periods;
		public object GetType;
		public TransitionsGroup Transitions;
		public string Name;
	}

	internal class GetUMCallDataRecordsType : GZY
	{
		public bool OffsetSpecified;
		public bool NumberOfRecordsSpecified;
		public object Offset;
		public object StartDateTime;
		public object NumberOfRecords;
		public bool StartDateTimeSpecified;
		public object EndDateTime;
		public object UserLegacyExchangeDN;
		public object FilterBy;
		public bool EndDateTimeSpecified;
	}

	internal class PostReplyItem : PostReplyItemBase
	{
		public Body NewBodyContent;
	}

	internal class JBY : GZY
	{
		public object ExternalDirectoryObjectId;
	}

	internal class PersonaPostalAddress
	{
		public string Country;
		public bool LocationSourceSpecified;
		public bool AltitudeSpecified;
		public string City;
		public string Street;
		public bool AltitudeAccuracySpecified;
		public string Altitude;
		public string PostOfficeBox;
		public string Longitude;
		public string AltitudeAccuracy;
		public bool LongitudeSpecified;
		public string State;
		public object LocationSource;
		public string Latitude;
		public string Type;
		public string PostalCode;
		public bool LatitudeSpecified;
		public string Accuracy;
		public string FormattedAddress;
		public string LocationUri;
		public bool AccuracySpecified;
	}

	internal class GetImItemsResponse : ResponseMessage
	{
		public ImItemList ImItemList;
	}

	internal class ExportItemsType : GZY
	{
		public ItemId[] ItemIds;
	}

	internal class GetImItemListType : BaseRequest
	{
		public PathToExtendedField[] ExtendedProperties;
	}

	internal class GetUserOofSettingsRequestType : BaseRequest
	{
		public EmailAddress Mailbox;
	}

	internal class JMW : ResponseMessage
	{
		public PinInfo PinInfo;
	}

	internal class CompleteName
	{
		public string LastName;
		public string FirstName;
		public string Title;
		public string Initials;
		public string YomiLastName;
		public string MiddleName;
		public string Nickname;
		public string FullName;
		public string Suffix;
		public string YomiFirstName;
	}

	internal class FindMailboxStatisticsByKeywordsType : GZY
	{
		public string[] Recipients;
		public UserMailbox[] Mailboxes;
		public bool IncludeUnsearchableItems;
		public bool SearchDumpsterSpecified;
		public string Language;
		public bool FromDateSpecified;
		public SearchItemKindType[] MessageTypes;
		public bool IncludePersonalArchive;
		public bool IncludePersonalArchiveSpecified;
		public string[] Senders;
		public bool ToDateSpecified;
		public DateTime ToDate;
		public bool IncludeUnsearchableItemsSpecified;
		public DateTime FromDate;
		public bool SearchDumpster;
		public string[] Keywords;
	}

	internal class DeleteFromFolderStateDefinitionType : BaseCalendarItemStateDefinition
	{
	}

	internal class GroupEntity : DirectoryEntity
	{
	}

	internal class ResponseObjectCore : Message
	{
		public ItemId ReferenceItemId;
	}

	internal class RelativeMonthlyRecurrence : IntervalRecurrencePatternBase
	{
		public DayOfWeekType DaysOfWeek;
		public DayOfWeekIndexType DayOfWeekIndex;
	}

	internal class SeekToConditionPageItemView : BasePaging
	{
		public object BasePoint;
		public object Condition;
	}

	internal class TentativelyAcceptItem : MeetingRegistrationResponseObject
	{
	}

	internal class FindPeopleType : BaseRequest
	{
		public Restriction Restriction;
		public FieldOrderType[] SortOrder;
		public object PersonaShape;
		public IndexedPageViewType IndexedPageItemView;
		public Restriction AggregationRestriction;
		public TargetFolderId ParentFolderId;
		public string QueryString;
	}

	internal class GetImItemListResponse : ResponseMessage
	{
		public ImItemList ImItemList;
	}

	internal class NonEmptyArrayOfExtendedProperty
	{
		public ExtendedProperty[] ExtendedProperties;
	}

	internal class SmtpAddress
	{
		public string Value;
	}

	internal class RemoveImContactFromGroupType : BaseRequest
	{
		public ItemId GroupId;
		public ItemId ContactId;
	}

	internal class SyncFolderHierarchyType : BaseRequest
	{
		public TargetFolderId SyncFolderId;
		public string SyncState;
		public ResponseShape FolderShape;
	}

	internal class KMW : ResponseMessage
	{
		public PinInfo PinInfo;
	}

	internal class PhoneNumberDictionaryEntry
	{
		public string Value;
		public object Key;
	}

	internal class GetMessageTrackingReportRequestType : GZY
	{
		public object ReportTemplate;
		public bool ReturnQueueEventsSpecified;
		public object RecipientFilter;
		public string Scope;
		public bool ReturnQueueEvents;
		public string DiagnosticsLevel;
		public string MessageTrackingReportId;
		public TrackingProperty[] Properties;
	}

	internal class SetClientExtensionAction
	{
		public SetClientExtensionActionIdType ActionId;
		public ClientExtension ClientExtension;
		public string ExtensionId;
	}

	internal class ConversationActionType
	{
		public object ConversationLastSyncTime;
		public bool SuppressReadReceiptsSpecified;
		public bool DeleteTypeSpecified;
		public ItemId ConversationId;
		public object Action;
		public bool RetentionPolicyTypeSpecified;
		public object DeleteType;
		public object ProcessRightAway;
		public object EnableAlwaysDelete;
		public object RetentionPolicyType;
		public bool EnableAlwaysDeleteSpecified;
		public object ContextFolderId;
		public object SuppressReadReceipts;
		public object DestinationFolderId;
		public bool ProcessRightAwaySpecified;
		public bool ConversationLastSyncTimeSpecified;
		public string[] Categories;
		public object IsRead;
		public object RetentionPolicyTagId;
		public Flag Flag;
		public bool IsReadSpecified;
	}

	internal class MeetingRegistrationResponseObject : WellKnownResponseObject
	{
		public DateTime ProposedEnd;
		public DateTime ProposedStart;
		public bool ProposedStartSpecified;
		public bool ProposedEndSpecified;
	}

	internal class MonthlyRegeneratingPattern : RegeneratingPatternBase
	{
	}

	internal class UploadItemType
	{
		public object CreateAction;
		public ItemId ItemId;
		public FolderId ParentFolderId;
		public bool IsAssociatedSpecified;
		public object Data;
		public object IsAssociated;
	}

	internal class EntityExtractionResult
	{
		public EmailAddressEntity[] EmailAddresses;
		public MeetingSuggestion[] MeetingSuggestions;
		public AddressEntity[] Addresses;
		public UrlEntity[] Urls;
		public TaskSuggestion[] TaskSuggestions;
		public PhoneEntity[] PhoneNumbers;
		public ContactEntity[] Contacts;
		public AddressEntity[] property_Addresses;
		public ContactEntity[] property_Contacts;
		public EmailAddressEntity[] property_EmailAddresses;
		public MeetingSuggestion[] property_MeetingSuggestions;
		public PhoneEntity[] property_PhoneNumbers;
		public TaskSuggestion[] property_TaskSuggestions;
		public UrlEntity[] property_Urls;
	}

	internal class FindItemType : BaseRequest
	{
		public BaseFolderId[] ParentFolderIds;
		public Restriction Restriction;
		public ItemShape ItemShape;
		public FieldOrderType[] SortOrder;
		public object Traversal;
		public BaseGroupBy Grouping;
		public object PageView;
		public QueryString QueryString;
	}

	internal class RemoveImContactFromGroupResponse : ResponseMessage
	{
	}

	internal class PathToExtendedField : BasePathToElement
	{
		public string PropertyTag;
		public bool DistinguishedPropertySetIdSpecified;
		public DistinguishedPropertySetType DistinguishedPropertySetId;
		public int PropertyId;
		public string PropertySetId;
		public MapiPropertyTypeType PropertyType;
		public bool PropertyIdSpecified;
		public string PropertyName;
	}

	internal class PrincipalName
	{
		public string Value;
	}

	internal class AddNewImContactToGroupType : BaseRequest
	{
		public string DisplayName;
		public string ImAddress;
		public ItemId GroupId;
	}

	internal class UnsubscribeType : BaseRequest
	{
		public string SubscriptionId;
	}

	internal class GetUMCallSummaryResponse : ResponseMessage
	{
		public UMReportRawCounters[] UMReportRawCountersCollection;
	}

	internal class MeetingCancellation : MeetingMessage
	{
		public object Start;
		public string CalendarItemType;
		public bool StartSpecified;
		public string Location;
		public object Recurrence;
		public bool EndSpecified;
		public object End;
		public object EnhancedLocation;
	}

	internal class PerformReminderActionType : GZY
	{
		public ReminderItemActionType[] ReminderItemActions;
	}

	internal class PreviewItemResponseShapeType
	{
		public PathToExtendedField[] AdditionalProperties;
		public object BaseShape;
	}

	internal class FieldOrderType
	{
		public object Order;
		public BasePathToElement Path;
	}

	internal class ApprovalRequestData
	{
		public bool ApprovalDecisionSpecified;
		public bool IsUndecidedApprovalRequestSpecified;
		public bool IsUndecidedApprovalRequest;
		public DateTime ApprovalDecisionTime;
		public int ApprovalDecision;
		public bool ApprovalDecisionTimeSpecified;
		public string ApprovalDecisionMaker;
	}

	internal class RecurrenceRangeBase
	{
		public DateTime StartDate;
	}

	internal class GetUMSubscriberCallAnsweringDataType : GZY
	{
		public object Timeout;
	}

	internal class RightsManagementLicenseData
	{
		public string TemplateName;
		public bool ExportAllowedSpecified;
		public bool ModifyRecipientsAllowedSpecified;
		public bool RightsManagedMessageDecryptionStatusSpecified;
		public int RightsManagedMessageDecryptionStatus;
		public bool ExtractAllowedSpecified;
		public bool ModifyRecipientsAllowed;
		public bool EditAllowed;
		public bool ProgrammaticAccessAllowedSpecified;
		public string ContentOwner;
		public bool ReplyAllAllowed;
		public bool ExtractAllowed;
		public bool ReplyAllAllowedSpecified;
		public string RmsTemplateId;
		public bool ExportAllowed;
		public bool ReplyAllowed;
		public bool IsOwnerSpecified;
		public bool EditAllowedSpecified;
		public bool IsOwner;
		public string TemplateDescription;
		public bool ProgrammaticAccessAllowed;
		public bool ReplyAllowedSpecified;
		public string ContentExpiryDate;
		public bool ForwardAllowed;
		public bool PrintAllowed;
		public bool PrintAllowedSpecified;
		public bool ForwardAllowedSpecified;
	}

	internal class UpdateFolderType : GZY
	{
		public FolderChangeType[] FolderChanges;
	}

	internal class GetClientExtensionResponse : ResponseMessage
	{
		public ClientExtension[] ClientExtensions;
		public string RawMasterTableXml;
	}

	internal class FolderId : BaseFolderId
	{
		public string ChangeKey;
		public string Id;
	}

	internal class MarkAllItemsAsReadType : GZY
	{
		public BaseFolderId[] FolderIds;
		public bool SuppressReadReceipts;
		public bool ReadFlag;
	}

	internal class GetMailTipsType : GZY
	{
		public EwsEmailAddress[] Recipients;
		public object MailTipsRequested;
		public EwsEmailAddress SendingAs;
	}

	internal class GetUserPhotoResponse : ResponseMessage
	{
		public byte[] PictureData;
		public bool HasChanged;
	}

	internal class SmartResponseBase : ResponseObject
	{
	}

	internal class GetSharingMetadataType : BaseRequest
	{
		public string[] Recipients;
		public string SenderSmtpAddress;
		public FolderId IdOfFolderToShare;
	}

	internal class SetFolderFieldType : FolderChangeDescriptionType
	{
		public object Folder;
	}

	internal class Recurrence
	{
		public RecurrenceRangeBase Range;
		public RecurrencePatternBase Pattern;
	}

	internal class ItemId : BaseItemId
	{
		public string ChangeKey;
		public string Id;
	}

	internal class AbsoluteDateTransition : Transition
	{
		public DateTime DateTime;
	}

	internal class GetUserPhotoType : BaseRequest
	{
		public object SizeRequested;
		public string Email;
	}

	internal class ExtractedEntity
	{
		public EmailPositionType[] Position;
		public EmailPositionType[] property_Name;
	}

	internal class SendItemType : BaseRequest
	{
		public bool SaveItemToFolder;
		public TargetFolderId SavedItemFolderId;
		public BaseItemId[] ItemIds;
	}

	internal class AddImContactToGroupResponse : ResponseMessage
	{
	}

	internal class NDY : BasePathToElement
	{
		public UnindexedFieldURIType FieldURI;
	}

	internal class ConnectingSID
	{
		public object Identity;
	}

	internal class DisableAppType : BaseRequest
	{
		public object DisableReason;
		public string ID;
	}

	internal class SubscribeType : GZY
	{
		public object SubscriptionRequest;
	}

	internal class UMReportRawCounters
	{
		public long MissedCalls;
		public long FailedCalls;
		public long AutoAttendantCalls;
		public long OutboundCalls;
		public DateTime Date;
		public AudioMetricsAverages AudioMetricsAverages;
		public long FaxCalls;
		public long VoiceMailCalls;
		public long SubscriberAccessCalls;
		public long OtherCalls;
		public long TotalCalls;
	}

	internal class MeetingResponse : MeetingMessage
	{
		public DateTime Start;
		public string CalendarItemType;
		public DateTime ProposedEnd;
		public bool StartSpecified;
		public string Location;
		public DateTime ProposedStart;
		public Recurrence Recurrence;
		public bool EndSpecified;
		public bool ProposedStartSpecified;
		public bool ProposedEndSpecified;
		public DateTime End;
		public AnnotatedPostalAddress EnhancedLocation;
	}

	internal class GetRemindersType : GZY
	{
		public object ReminderType;
		public bool ReminderTypeSpecified;
		public bool EndTimeSpecified;
		public bool MaxItemsSpecified;
		public int MaxItems;
		public DateTime BeginTime;
		public bool BeginTimeSpecified;
		public DateTime EndTime;
	}

	internal class RuleOperationType
	{
	}

	internal class AggregateOn
	{
		public AggregateType Aggregate;
		public BasePathToElement Path;
	}

	internal class VotingInformation
	{
		public string VotingResponse;
		public VotingOptionData[] UserOptions;
	}

	internal class EndDateRecurrence : RecurrenceRangeBase
	{
		public DateTime EndDate;
	}

	internal class GetClientIntentType : GZY
	{
		public object GlobalObjectId;
		public object StateDefinition;
	}

	internal class ReplyToItem : SmartResponse
	{
	}

	internal class DeleteAttachmentType : GZY
	{
		public RequestAttachmentId[] AttachmentIds;
	}

	internal class PhoneNumberAttributedValue
	{
		public string[] Attributions;
		public object Value;
	}

	internal class RemoveImGroupResponse : ResponseMessage
	{
	}

	internal class DeleteFolderType : BaseRequest
	{
		public BaseFolderId[] FolderIds;
		public object DeleteType;
	}

	internal class RemoveDistributionGroupFromImListType : BaseRequest
	{
		public ItemId GroupId;
	}

	internal class GetDelegateType : BaseDelegateType
	{
		public UserId[] UserIds;
		public bool IncludePermissions;
	}

	internal class AttachmentId : RequestAttachmentId
	{
		public string RootItemId;
		public string RootItemChangeKey;
	}

	internal class AnnotatedPostalAddress
	{
		public string Annotation;
		public string DisplayName;
		public PersonaPostalAddress PostalAddress;
	}

	internal class GetDiscoverySearchConfigurationType : GZY
	{
		public bool InPlaceHoldConfigurationOnly;
		public bool InPlaceHoldConfigurationOnlySpecified;
		public string SearchId;
		public bool ExpandGroupMembershipSpecified;
		public bool ExpandGroupMembership;
	}

	internal class UploadItemsResponse : BaseResponseMessage
	{
	}

	internal class ModernGroup
	{
		public object SmtpAddress;
		public object Alias;
		public object MailboxType;
		public bool GroupTypeSpecified;
		public object InboxUrl;
		public object CalendarUrl;
		public object DisplayName;
		public object Photo;
		public object Description;
		public object GroupType;
		public object SharePointUrl;
		public object DomainController;
	}

	internal class ArrayOfItems
	{
		public Item[] Items;
	}

	internal class RelativeYearlyRecurrence : RecurrencePatternBase
	{
		public string DaysOfWeek;
		public MonthNamesType Month;
		public DayOfWeekIndexType DayOfWeekIndex;
	}

	internal class BasePaging
	{
		public bool MaxEntriesReturnedSpecified;
		public object MaxEntriesReturned;
	}

	internal class PhoneNumber
	{
		public string PhoneString;
		public string OriginalPhoneString;
		public string Type;
	}

	internal class UpdateItemInRecoverableItemsType : BaseRequest
	{
		public ItemChangeDescriptionType[] Updates;
		public EwsAttachment[] Attachments;
		public bool MakeItemImmutable;
		public bool MakeItemImmutableSpecified;
		public ItemId ItemId;
	}

	internal class MarkAsJunkResponseMessage : ResponseMessage
	{
		public ItemId MovedItemId;
	}

	internal class BodyContent
	{
		public object BodyType;
		public string Value;
	}

	internal class DateTimePrecisionType : SoapHeader
	{
		public string[] M;
	}

	internal class SetEncryptionConfigurationType : BaseRequest
	{
		public string EmailText;
		public string DisclaimerText;
		public string PortalText;
		public string ImageBase64;
	}

	internal class CreateUMPromptType : GZY
	{
		public object ConfigurationObject;
		public object PromptName;
		public object AudioData;
	}

	internal class PMW : ResponseMessage
	{
	}

	internal class InternetMessageHeader
	{
		public string Value;
		public string HeaderName;
		public object property_HeaderValue;
	}

	internal class GetUserConfigurationType : BaseRequest
	{
		public object UserConfigurationProperties;
		public object UserConfigurationName;
	}

	internal class SuggestionsViewOptionsType
	{
		public bool MaximumResultsByDaySpecified;
		public bool GoodThresholdSpecified;
		public int GoodThreshold;
		public string GlobalObjectId;
		public bool MaximumNonWorkHourResultsByDaySpecified;
		public bool MinimumSuggestionQualitySpecified;
		public Duration DetailedSuggestionsWindow;
		public int MaximumResultsByDay;
		public bool MeetingDurationInMinutesSpecified;
		public int MeetingDurationInMinutes;
		public int MaximumNonWorkHourResultsByDay;
		public SuggestionQuality MinimumSuggestionQuality;
		public DateTime CurrentMeetingTime;
		public bool CurrentMeetingTimeSpecified;
	}

	internal class ItemChangeDescriptionType : ChangeDescriptionType
	{
	}

	internal class FileAttachment : EwsAttachment
	{
		public byte[] Content;
		public bool IsContactPhoto;
		public bool IsContactPhotoSpecified;
	}

	internal class MessageXml
	{
		public XmlElement[] Elements;
	}

	internal class TimeChange
	{
		public string TimeZoneName;
		public object C;
		public string Offset;
		public DateTime Time;
	}

	internal class GetUMCallSummaryType : GZY
	{
		public object GatewayGuid;
		public object DailPlanGuid;
		public object GroupRecordsBy;
	}

	internal class RemoveItem : ResponseObject
	{
	}

	internal class GetPersonaType : GZY
	{
		public ItemId PersonaId;
		public EwsEmailAddress EmailAddress;
	}

	internal class ExtendedPropertyAttributedValue
	{
		public string[] Attributions;
		public object Value;
	}

	internal class ImGroup
	{
		public ItemId[] MemberCorrelationKey;
		public string GroupType;
		public string DisplayName;
		public string SmtpAddress;
		public ItemId ExchangeStoreId;
		public NonEmptyArrayOfExtendedProperty ExtendedProperties;
	}

	internal class GetFolderType : GZY
	{
		public BaseFolderId[] FolderIds;
		public ResponseShape FolderShape;
	}

	internal class AddImGroupType : BaseRequest
	{
		public string DisplayName;
	}

	internal class SyncFolderItemsType : GZY
	{
		public object SyncScope;
		public int MaxChangesReturned;
		public ItemShape ItemShape;
		public TargetFolderId SyncFolderId;
		public ItemId[] Ignore;
		public bool SyncScopeSpecified;
		public string SyncState;
	}

	internal class QMW : ResponseMessage
	{
	}

	internal class PhysicalAddressDictionaryEntry
	{
		public string CountryOrRegion;
		public string City;
		public string Street;
		public object Key;
		public string State;
		public string PostalCode;
	}

	internal class GetInboxRulesType : GZY
	{
		public string MailboxSmtpAddress;
	}

	internal class StateDefinitionType
	{
		public BaseCalendarItemStateDefinition StateDefinition;
	}

	internal class ItemResponseShapeType
	{
		public BasePathToElement[] AdditionalProperties;
		public object BaseShape;
	}

	internal class WellKnownResponseObject : ResponseObject
	{
	}

	internal class YearlyRegeneratingPattern : RegeneratingPatternBase
	{
	}

	internal class IndexedPageViewType : BasePaging
	{
		public object Offset;
		public object BasePoint;
	}

	internal class ProposeNewTime : ResponseObject
	{
	}

	internal class RBY : BaseRequest
	{
		public object Association;
		public object Master;
	}

	internal class StringArrayAttributedValue
	{
		public string[] Attributions;
		public string[] Values;
	}

	internal class ImItemList
	{
		public Persona[] Personas;
		public ImGroup[] Groups;
	}

	internal class UploadItemsType : GZY
	{
		public UploadItemType[] Items;
	}

	internal class AddDistributionGroupToImListType : BaseRequest
	{
		public string DisplayName;
		public string SmtpAddress;
	}

	internal class GetUserAvailabilityRequestType : BaseRequest
	{
		public object SuggestionsViewOptions;
		public object FreeBusyViewOptions;
		public MailboxDataType[] MailboxDataArray;
		public object TimeZone;
	}

	internal class PinInfo
	{
		public bool LockedOut;
		public bool IsValid;
		public string PIN;
		public bool PinExpired;
		public bool FirstTimeUser;
	}

	internal class EmailAddressDictionaryEntry
	{
		public object MailboxType;
		public string Name;
		public object Key;
		public string Value;
		public string RoutingType;
		public bool MailboxTypeSpecified;
	}

	internal class UpdateInboxRulesType : GZY
	{
		public bool RemoveOutlookRuleBlobSpecified;
		public RuleOperationType[] Operations;
		public string MailboxSmtpAddress;
		public bool RemoveOutlookRuleBlob;
	}

	internal class DeletedOccurrenceStateDefinitionType : BaseCalendarItemStateDefinition
	{
		public bool IsOccurrencePresent;
		public DateTime OccurrenceDate;
		public bool IsOccurrencePresentSpecified;
	}

	internal class GroupMembership
	{
		public bool IsMemberSpecified;
		public UserEntity User;
		public GroupEntity Group;
		public bool JoinDateSpecified;
		public object IsMember;
		public bool IsPinSpecified;
		public object IsPin;
		public object JoinDate;
		public object JoinedBy;
	}

	internal class ResponseObject : ResponseObjectCore
	{
		public string ObjectName;
	}

	internal class RegeneratingPatternBase : IntervalRecurrencePatternBase
	{
	}

	internal class FractionalPageViewType : BasePaging
	{
		public object Denominator;
		public object Numerator;
	}

	internal class TaskSuggestion : ExtractedEntity
	{
		public EmailUser[] Assignees;
		public string TaskString;
	}

	internal class BaseMoveCopyItemType : GZY
	{
		public bool ReturnNewItemIdsSpecified;
		public bool ReturnNewItemIds;
		public TargetFolderId ToFolderId;
		public BaseItemId[] ItemIds;
	}

	internal class AddNewImContactToGroupResponse : ResponseMessage
	{
		public Persona Persona;
	}

	internal class PathToUnindexedField : BasePathToElement
	{
		public UnindexedFieldURIType FieldURI;
	}

	internal class TimeZoneContextType : SoapHeader
	{
		public object TimeZoneDefinition;
	}

	internal class InstallAppType : BaseRequest
	{
		public byte[] Manifest;
	}

	internal class GetServerTimeZonesType : GZY
	{
		public bool ReturnFullTimeZoneDataSpecified;
		public string[] Ids;
		public bool ReturnFullTimeZoneData;
	}

	internal class AudioMetricsAverage
	{
		public double TotalCount;
		public double TotalValue;
	}

	internal class ChangeHighlights
	{
		public bool HasStartTimeChanged;
		public bool HasLocationChangedSpecified;
		public bool HasLocationChanged;
		public DateTime Start;
		public DateTime End;
		public bool EndSpecified;
		public string Location;
		public bool HasEndTimeChanged;
		public bool StartSpecified;
		public bool HasStartTimeChangedSpecified;
		public bool HasEndTimeChangedSpecified;
		public object property_End;
		public bool property_EndSpecified;
		public object property_HasEndTimeChanged;
		public bool property_HasEndTimeChangedSpecified;
		public object property_HasLocationChanged;
		public bool property_HasLocationChangedSpecified;
		public object property_HasStartTimeChanged;
		public bool property_HasStartTimeChangedSpecified;
		public object property_Location;
		public object property_Start;
		public bool property_StartSpecified;
	}

	internal class GetRoomListsType : GZY
	{
	}

	internal class SetRuleOperationType : RuleOperationType
	{
		public Rule Rule;
	}

	internal class DistinguishedGroupByType : BaseGroupBy
	{
		public StandardGroupByType StandardGroupBy;
	}

	internal class ReminderMessageData
	{
		public bool StartTimeSpecified;
		public string Location;
		public string ReminderText;
		public bool EndTimeSpecified;
		public DateTime StartTime;
		public DateTime EndTime;
	}

	/// <summary>
	/// Base of the SOAP headers; SoapEnvelopeWriter picks each header's writer by its runtime type.
	/// </summary>
	internal class SoapHeader
	{
	}

	internal class NoEndRecurrence : RecurrenceRangeBase
	{
	}

	internal class InitUMMailboxType : GZY
	{
		public PinInfo PinInfo;
		public object UserUMMailboxPolicyGuid;
	}

	internal class PostReplyItemBase : ResponseObject
	{
	}

	internal class TBY : GZY
	{
		public object Identity;
		public string[] Properties;
	}

	internal class PostalAddressAttributedValue
	{
		public string[] Attributions;
		public object Value;
	}

	internal class RemoveContactFromImListResponse : ResponseMessage
	{
	}

	internal class CreateFolderType : GZY
	{
		public BaseFolder[] Folders;
		public TargetFolderId ParentFolderId;
	}

	internal class GetImItemsType : BaseRequest
	{
		public PathToExtendedField[] ExtendedProperties;
		public BaseItemId[] ContactIds;
		public BaseItemId[] GroupIds;
	}

	internal class SetUserOofSettingsRequestType : BaseRequest
	{
		public object UserOofSettings;
		public EmailAddress Mailbox;
	}

	internal class OccurrencesRange
	{
		public bool EndSpecified;
		public bool StartSpecified;
		public object Start;
		public bool CountSpecified;
		public object End;
		public bool CompareOriginalStartTimeSpecified;
		public bool CompareOriginalStartTime;
		public int Count;
	}

	internal class Contact : Item
	{
		public string Alias;
		public object Birthday;
		public string MiddleName;
		public string SpouseName;
		public bool HasPictureSpecified;
		public object HasPicture;
		public EmailAddressDictionaryEntry[] EmailAddresses;
		public string JobTitle;
		public string Nickname;
		public string Surname;
		public EwsEmailAddress[] DirectReports;
		public string Department;
		public string DisplayName;
		public object PostalAddressIndex;
		public string Initials;
		public string Profession;
		public object Photo;
		public string BusinessHomePage;
		public string DirectoryId;
		public object ContactSource;
		public string Generation;
		public string CompanyName;
		public bool WeddingAnniversarySpecified;
		public ImAddressDictionaryEntry[] ImAddresses;
		public string PhoneticLastName;
		public string AssistantName;
		public string GivenName;
		public bool PostalAddressIndexSpecified;
		public byte[][] MSExchangeCertificate;
		public string[] Companies;
		public byte[][] UserSMIMECertificate;
		public string[] Children;
		public string FileAs;
		public string Manager;
		public string Notes;
		public bool BirthdaySpecified;
		public object ManagerMailbox;
		public bool ContactSourceSpecified;
		public object FileAsMapping;
		public string Mileage;
		public string PhoneticFullName;
		public PhysicalAddressDictionaryEntry[] PhysicalAddresses;
		public CompleteName CompleteName;
		public object WeddingAnniversary;
		public string PhoneticFirstName;
		public PhoneNumberDictionaryEntry[] PhoneNumbers;
		public bool FileAsMappingSpecified;
		public string OfficeLocation;
	}

	internal class GetSearchableMailboxesType : GZY
	{
		public bool ExpandGroupMembershipSpecified;
		public bool ExpandGroupMembership;
		public string SearchFilter;
	}

	internal class LocationBasedStateDefinitionType : BaseCalendarItemStateDefinition
	{
		public string AttendeeLocation;
		public string OrganizerLocation;
	}

	internal class UserEntity : DirectoryEntity
	{
	}

	internal class Message : Item
	{
		public EwsEmailAddress[] ReplyTo;
		public byte[] ConversationIndex;
		public bool IsReadSpecified;
		public bool IsRead;
		public EwsEmailAddress[] ToRecipients;
		public String ConversationTopic;
		public bool IsReadReceiptRequestedSpecified;
		public bool IsDeliveryReceiptRequestedSpecified;
		public SingleRecipient ReceivedRepresenting;
		public ReminderMessageData ReminderMessageData;
		public String InternetMessageId;
		public SingleRecipient Sender;
		public String References;
		public bool IsDeliveryReceiptRequested;
		public VotingInformation VotingInformation;
		public ApprovalRequestData ApprovalRequestData;
		public EwsEmailAddress[] CcRecipients;
		public SingleRecipient ReceivedBy;
		public EwsEmailAddress[] BccRecipients;
		public bool IsResponseRequested;
		public SingleRecipient From;
		public bool IsResponseRequestedSpecified;
		public bool IsReadReceiptRequested;
	}

	internal class WeeklyRecurrence : IntervalRecurrencePatternBase
	{
		public string DaysOfWeek;
		public string FirstDayOfWeek;
	}

	internal class CalendarView : BasePaging
	{
		public object EndDate;
		public object StartDate;
	}

	internal class EffectiveRights
	{
		public bool Delete;
		public bool CreateContents;
		public bool CreateAssociated;
		public bool Read;
		public bool CreateHierarchy;
		public bool ViewPrivateItemsSpecified;
		public bool ViewPrivateItems;
		public bool Modify;
	}

	internal class ApplyConversationActionType : GZY
	{
		public ConversationActionType[] ConversationActions;
	}

	/// <summary>
	/// AddDistributionGroupToImListResponse: the same ImGroup payload as AddImGroupResponse.
	/// </summary>
	internal class AddDistributionGroupToImListResponse : AddImGroupResponse
	{
	}

	internal class ExtendedProperty
	{
		public object C;
		public PathToExtendedField ExtendedFieldURI;
	}

	internal class PrimarySmtpAddress
	{
		public string Value;
	}

	internal class AddImContactToGroupType : BaseRequest
	{
		public ItemId GroupId;
		public ItemId ContactId;
	}

	internal class GetStreamingEventsType : GZY
	{
		public int ConnectionTimeout;
		public string[] SubscriptionIds;
	}

	internal class UMW : ResponseMessage
	{
	}

	internal class ImAddressDictionaryEntry
	{
		public string Value;
		public object Key;
	}

	internal class FindMessageTrackingReportRequestType : GZY
	{
		public object Sender;
		public string Scope;
		public object Recipient;
		public object FederatedDeliveryMailbox;
		public DateTime StartDateTime;
		public bool StartDateTimeSpecified;
		public string Domain;
		public string MessageId;
		public string Subject;
		public object PurportedSender;
		public string ServerHint;
		public DateTime EndDateTime;
		public string DiagnosticsLevel;
		public TrackingProperty[] Properties;
		public bool EndDateTimeSpecified;
	}

	internal class GetClientExtensionUserParameters
	{
		public bool EnabledOnly;
		public string[] UserDisabledExtensions;
		public string[] UserEnabledExtensions;
		public string UserId;
		public bool EnabledOnlySpecified;
	}

	internal class FolderResponseShapeType
	{
		public BasePathToElement[] AdditionalProperties;
		public object BaseShape;
	}

	internal class AcceptItem : MeetingRegistrationResponseObject
	{
	}

	internal class WeeklyRegeneratingPattern : RegeneratingPatternBase
	{
	}

	internal class ResponseShape
	{
		public BasePathToElement[] AdditionalProperties;
		public object BaseShape;
	}

	internal class EmailUser
	{
		public string UserId;
		public string Name;
	}

	internal class CopyItemType : BaseMoveCopyItemType
	{
	}

	internal class DisableAppResponse : ResponseMessage
	{
	}

	internal class NonEmptyArrayOfPropertyValues
	{
		public string[] Value;
	}

	internal class ExchangeImpersonationType : SoapHeader
	{
		public ConnectingSID ConnectingSID;
	}

	internal class MarkAsJunkType : BaseRequest
	{
		public bool MoveItem;
		public bool IsJunk;
		public BaseItemId[] ItemIds;
	}

	internal class ExpandDLType : GZY
	{
		public EwsEmailAddress Mailbox;
	}

	internal class GetUMCallDataRecordsResponse : ResponseMessage
	{
		public CDRData[] CallDataRecords;
	}

	internal class PostItem : Item
	{
		public byte[] ConversationIndex;
		public DateTime PostedTime;
		public bool IsReadSpecified;
		public bool IsRead;
		public string ConversationTopic;
		public string InternetMessageId;
		public SingleRecipient Sender;
		public string References;
		public bool PostedTimeSpecified;
		public SingleRecipient From;
		public object property_ConversationIndex;
		public object property_ConversationTopic;
		public object property_InternetMessageId;
		public object property_IsRead;
		public bool property_IsReadSpecified;
		public object property_PostedTime;
		public bool property_PostedTimeSpecified;
		public object property_References;
	}

	internal class UnpinTeamMailboxType : GZY
	{
		public object EmailAddress;
	}

	internal class CreateRuleOperationType : RuleOperationType
	{
		public Rule Rule;
	}

	internal class GroupBy : BaseGroupBy
	{
		public AggregateOn AggregateOn;
		public BasePathToElement Path;
	}

	internal class MimeContent
	{
		public string Value;
		public string CharacterSet;
	}

	internal class MailboxCultureType : SoapHeader
	{
		public string Value;
	}

	internal class OccurrenceInfo
	{
		public DateTime OriginalStart;
		public DateTime Start;
		public ItemId ItemId;
		public DateTime End;
	}

	internal class ResetUMMailboxType : GZY
	{
		public PinInfo PinInfo;
		public object UserUMMailboxPolicyGuid;
	}

	internal class ForwardItem : SmartResponse
	{
	}

	internal class GetClientAccessTokenType : GZY
	{
		public TokenRequestType[] TokenRequests;
	}

	internal class Attribution
	{
		public string IsWritable;
		public object SourceId;
		public string Id;
		public string IsQuickContact;
		public object FolderId;
		public string DisplayName;
		public string IsHidden;
		public bool IsQuickContactSpecified;
		public bool IsWritableSpecified;
		public bool IsHiddenSpecified;
	}

	internal class SetImListMigrationCompletedResponse : ResponseMessage
	{
	}

	internal class MoveFolderType : BaseMoveCopyFolderType
	{
	}

	internal class SetImGroupType : BaseRequest
	{
		public string NewDisplayName;
		public ItemId GroupId;
	}

	internal class RemoveDelegateType : BaseDelegateType
	{
		public UserId[] UserIds;
	}

	internal class WMW : BaseItemId
	{
		public string RootItemId;
		public string RootItemChangeKey;
	}

	internal class RecurringDayTransition : RecurringTimeTransition
	{
		public int Occurrence;
		public string DayOfWeek;
	}

	internal class SetHoldOnMailboxesType : GZY
	{
		public string[] Mailboxes;
		public bool Deduplication;
		public string Language;
		public string HoldId;
		public bool IncludeNonIndexableItems;
		public bool IncludeNonIndexableItemsSpecified;
		public object ActionType;
		public bool DeduplicationSpecified;
		public string Query;
		public string InPlaceHoldIdentity;
		public string ItemHoldPeriod;
	}

	internal class FindFolderResponse : BaseResponseMessage
	{
	}

	internal class Conversation
	{
		public byte[] SyncState;
		public ItemId ConversationId;
		public ConversationNode[] ConversationNodes;
	}

	internal class AbsoluteMonthlyRecurrence : IntervalRecurrencePatternBase
	{
		public int DayOfMonth;
	}

	internal class ItemShape
	{
		public object BodyType;
		public BasePathToElement[] AdditionalProperties;
		public object BlockExternalImages;
		public object IncludeMimeContent;
		public object BaseShape;
		public object AddBlankTargetToLinks;
		public object InlineImageUrlTemplate;
		public object UniqueBodyType;
		public object FilterHtmlContent;
		public bool BlockExternalImagesSpecified;
		public bool FilterHtmlContentSpecified;
		public bool IncludeMimeContentSpecified;
		public bool MaximumBodySizeSpecified;
		public object NormalizedBodyType;
		public bool UniqueBodyTypeSpecified;
		public bool BodyTypeSpecified;
		public bool NormalizedBodyTypeSpecified;
		public object ConvertHtmlCodePageToUTF8;
		public bool AddBlankTargetToLinksSpecified;
		public object MaximumBodySize;
		public bool ConvertHtmlCodePageToUTF8Specified;
	}

	internal class RetentionTag
	{
		public string Value;
		public bool IsExplicit;
	}

	internal class CreateFolderPathType : BaseRequest
	{
		public TargetFolderId ParentFolderId;
		public BaseFolder[] RelativeFolderPath;
	}

	internal class GetEncryptionConfigurationResponse : ResponseMessage
	{
		public string PortalText;
		public string ImageBase64;
		public string EmailText;
		public string DisclaimerText;
	}

	internal class BaseFolderId
	{
	}

	internal class GetConversationItemsType : BaseRequest
	{
		public bool MailboxScopeSpecified;
		public ItemShape ItemShape;
		public ConversationRequestType[] Conversations;
		public ConversationNodeSortOrder SortOrder;
		public MailboxSearchLocationType MailboxScope;
		public bool SortOrderSpecified;
		public BaseFolderId[] FoldersToIgnore;
		public int MaxItemsToReturn;
		public bool MaxItemsToReturnSpecified;
	}

	internal class PlayOnPhoneType : GZY
	{
		public object DialString;
		public ItemId ItemId;
	}

	internal class RecognitionId
	{
		public string RequestId;
	}

	internal class AddItemToMyCalendar : ResponseObject
	{
	}

	internal class RefreshSharingFolderType : GZY
	{
		public FolderId SharingFolderId;
	}

	internal class DeleteFolderFieldType : FolderChangeDescriptionType
	{
	}

	internal class Attendee
	{
		public DateTime LastResponseTime;
		public ResponseTypeType ResponseType;
		public EwsEmailAddress Mailbox;
		public DateTime ProposedStart;
		public bool ResponseTypeSpecified;
		public DateTime ProposedEnd;
		public bool ProposedStartSpecified;
		public bool LastResponseTimeSpecified;
		public bool ProposedEndSpecified;
	}

	internal class BaseItemId
	{
	}

	internal class Transition
	{
		public TransitionTarget To;
	}

	internal class XZY : BaseRequest
	{
		public string Culture;
		public string TenantGuid;
		public string UserObjectGuid;
		public string TimeZone;
	}

	internal class ReplyAllToItem : SmartResponse
	{
	}

	internal class GetAttachmentType : GZY
	{
		public RequestAttachmentId[] AttachmentIds;
		public AttachmentShapeType AttachmentShape;
	}

	internal class StringAttributedValue
	{
		public string[] Attributions;
		public string Value;
	}

	internal class SetImGroupResponse : ResponseMessage
	{
	}

	internal class EmptyFolderType : GZY
	{
		public bool DeleteSubFolders;
		public BaseFolderId[] FolderIds;
		public object DeleteType;
	}

	internal class RemoveImGroupType : BaseRequest
	{
		public ItemId GroupId;
	}

	internal class AddDelegateType : BaseDelegateType
	{
		public DelegateUser[] DelegateUsers;
		public DeliverMeetingRequestsType DeliverMeetingRequests;
		public bool DeliverMeetingRequestsSpecified;
	}

	internal class RequestAttachmentId : BaseItemId
	{
		public string Id;
	}

	internal class RecurringDateTransition : RecurringTimeTransition
	{
		public int Day;
	}

	internal class GetHoldOnMailboxesType : GZY
	{
		public string HoldId;
	}

	internal class ExportItemsResponse : BaseResponseMessage
	{
	}

	internal class ConversationNode
	{
		public string ParentInternetMessageId;
		public string InternetMessageId;
		public ArrayOfItems Items;
	}

	internal class AbsoluteYearlyRecurrence : RecurrencePatternBase
	{
		public int DayOfMonth;
		public MonthNamesType Month;
	}

	internal class FolderChangeType
	{
		public FolderChangeDescriptionType[] Updates;
		public object FolderId;
	}

	internal class PhoneEntity : ExtractedEntity
	{
		public string PhoneString;
		public string Type;
		public string OriginalPhoneString;
	}

	internal class MoveItemType : BaseMoveCopyItemType
	{
	}

	internal class UninstallAppResponse : ResponseMessage
	{
	}

	internal class Persona
	{
		public DateTime CreationTime;
		public string MiddleName;
		public ExtendedPropertyAttributedValue[] ExtendedProperties;
		public StringAttributedValue[] MiddleNames;
		public PhoneNumberAttributedValue[] WorkFaxes;
		public string DisplayNameFirstLast;
		public int RelevanceScore;
		public PhoneNumberAttributedValue[] HomeFaxes;
		public StringAttributedValue[] AssistantNames;
		public string PersonaType;
		public StringAttributedValue[] Hobbies;
		public StringAttributedValue[] FileAses;
		public PhoneNumberAttributedValue[] Pagers;
		public ItemId PersonaId;
		public string FileAs;
		public StringAttributedValue[] Schools;
		public StringAttributedValue[] DisplayNames;
		public PhoneNumberAttributedValue[] OtherPhones2;
		public string Location;
		public PhoneNumberAttributedValue[] HomePhones;
		public PostalAddressAttributedValue[] BusinessAddresses;
		public bool RelevanceScoreSpecified;
		public PhoneNumberAttributedValue[] OrganizationMainPhones;
		public StringAttributedValue[] Professions;
		public string Title;
		public StringAttributedValue[] YomiLastNames;
		public StringAttributedValue[] ImAddresses;
		public string ImAddress;
		public PhoneNumberAttributedValue[] AssistantPhoneNumbers;
		public StringAttributedValue[] Departments;
		public string DisplayName;
		public string WorkCity;
		public PhoneNumberAttributedValue[] CarPhones;
		public StringAttributedValue[] Managers;
		public BodyContentAttributedValue[] Bodies;
		public string Generation;
		public StringAttributedValue[] Generations;
		public EmailAddressAttributedValue[] Emails2;
		public string YomiFirstName;
		public StringAttributedValue[] YomiCompanyNames;
		public StringAttributedValue[] PersonalHomePages;
		public string HomeCitySortKey;
		public string Department;
		public PhoneNumberAttributedValue[] BusinessPhoneNumbers;
		public StringAttributedValue[] ImAddresses2;
		public string DisplayNameLastFirst;
		public Attribution[] Attributions;
		public PhoneNumberAttributedValue[] OtherTelephones;
		public StringArrayAttributedValue[] Children;
		public string WorkCitySortKey;
		public string CompanyName;
		public PhoneNumberAttributedValue[] BusinessPhoneNumbers2;
		public StringAttributedValue[] ImAddresses3;
		public string PersonaObjectStatus;
		public string GivenName;
		public StringAttributedValue[] Locations;
		public StringAttributedValue[] GivenNames;
		public PhoneNumberAttributedValue[] TTYTDDPhoneNumbers;
		public string HomeCity;
		public PhoneNumberAttributedValue[] CallbackPhones;
		public StringAttributedValue[] CompanyNames;
		public string DisplayNameLastFirstSortKey;
		public string YomiCompanyName;
		public StringAttributedValue[] Initials;
		public StringAttributedValue[] BusinessHomePages;
		public string DisplayNameFirstLastSortKey;
		public string Nickname;
		public StringAttributedValue[] Nicknames;
		public EmailAddressAttributedValue[] Emails3;
		public EwsEmailAddress EmailAddress;
		public PhoneNumberAttributedValue[] HomePhones2;
		public PostalAddressAttributedValue[] HomeAddresses;
		public bool CreationTimeSpecified;
		public string Surname;
		public StringAttributedValue[] Surnames;
		public EmailAddressAttributedValue[] Emails1;
		public string CompanyNameSortKey;
		public string YomiLastName;
		public StringAttributedValue[] YomiFirstNames;
		public StringAttributedValue[] OfficeLocations;
		public string DisplayNameFirstLastHeader;
		public EwsEmailAddress[] EmailAddresses;
		public PhoneNumberAttributedValue[] MobilePhones;
		public PostalAddressAttributedValue[] OtherAddresses;
		public string FileAsId;
		public StringAttributedValue[] WeddingAnniversaries;
		public StringAttributedValue[] FileAsIds;
		public PhoneNumberAttributedValue[] RadioPhones;
		public FolderId[] FolderIds;
		public PhoneNumberAttributedValue[] OtherFaxes;
		public StringAttributedValue[] SpouseNames;
		public string DisplayNamePrefix;
		public StringAttributedValue[] Birthdays;
		public StringAttributedValue[] DisplayNamePrefixes;
		public PhoneNumberAttributedValue[] TelexNumbers;
		public string DisplayNameLastFirstHeader;
		public PersonaPhoneNumber PhoneNumber;
		public PhoneNumberAttributedValue[] MobilePhones2;
		public StringAttributedValue[] Titles;
	}

	internal class RequestServerVersion : SoapHeader
	{
		public ExchangeVersionType Version;
	}

	internal class GetAppMarketplaceUrlType : BaseRequest
	{
	}

	internal class GetUMPromptType : GZY
	{
		public object ConfigurationObject;
		public object PromptName;
	}

	internal class CDRData
	{
		public string ParentCallIdentity;
		public string CallerLegacyExchangeDN;
		public string DropCallReason;
		public string CallType;
		public DateTime CallStartTime;
		public string TransferredNumber;
		public string OfferResult;
		public string DialPlanGuid;
		public string AutoAttendantName;
		public string IPGatewayName;
		public string ReasonForCall;
		public string GatewayGuid;
		public string CallIdentity;
		public string CalleeMailboxAlias;
		public int CallDuration;
		public DateTime CreationTime;
		public string DialPlanName;
		public AudioQuality AudioQualityMetrics;
		public string UMServerName;
		public string CalleeLegacyExchangeDN;
		public string IPGatewayAddress;
		public string CalledPhoneNumber;
		public string DialedString;
		public string CallerMailboxAlias;
		public string CallerPhoneNumber;
	}

	internal class TaskItem : Item
	{
		public bool ActualWorkSpecified;
		public bool StatusSpecified;
		public bool IsCompleteSpecified;
		public bool PercentCompleteSpecified;
		public double PercentComplete;
		public bool DelegationStateSpecified;
		public bool IsTeamTask;
		public bool CompleteDateSpecified;
		public int IsAssignmentEditable;
		public bool IsComplete;
		public bool AssignedTimeSpecified;
		public int TotalWork;
		public bool ChangeCountSpecified;
		public bool IsRecurring;
		public string[] Contacts;
		public TaskRecurrence Recurrence;
		public string Owner;
		public bool IsRecurringSpecified;
		public TaskDelegateStateType DelegationState;
		public TaskStatusType Status;
		public bool IsAssignmentEditableSpecified;
		public int ChangeCount;
		public string[] Companies;
		public string BillingInformation;
		public bool TotalWorkSpecified;
		public string Delegator;
		public DateTime AssignedTime;
		public string StatusDescription;
		public DateTime CompleteDate;
		public DateTime DueDate;
		public string Mileage;
		public DateTime StartDate;
		public bool IsTeamTaskSpecified;
		public int ActualWork;
		public bool StartDateSpecified;
		public bool DueDateSpecified;
		public string[] property_Companies;
		public string[] property_Contacts;
	}

	internal class SetTeamMailboxType : GZY
	{
		public object State;
		public string SharePointSiteUrl;
		public object EmailAddress;
	}

	internal class ConfigurationRequestDetailsType
	{
		public System.Xml.XmlElement D;
	}

	internal class ItemChangeType
	{
		public ItemChangeDescriptionType[] Updates;
		public BaseItemId ItemId;
	}

	internal class Body
	{
		public string Value;
		public bool IsTruncated;
		public BodyTypeType BodyType;
		public bool IsTruncatedSpecified;
	}

	internal class SetUserOofSettingsResponse
	{
		public object ResponseMessage;
	}

	internal class DeletedOccurrence
	{
		public DateTime Start;
	}

	internal class DisableUMMailboxType : GZY
	{
		public object KeepProperties;
	}

}
