using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal class AAY : MeetingRegistrationResponseObject
	{
	}

	internal class ABY : GZY
	{
		public HWY[] Attachments;
		public ItemId ParentItemId;
	}

	internal class ACY
	{
		public string[] Attributions;
		public object Value;
	}

	internal class RemoveDistributionGroupFromImListResponse : ResponseMessage
	{
	}

	internal class AFY : BaseRequest
	{
		public XDY[] ParentFolderIds;
		public Restriction Restriction;
		public object Traversal;
		public object RJ;
		public ResponseShape FolderShape;
	}

	internal class AHY : BaseRequest
	{
		public ItemId ContactId;
	}

	internal class AIY : BaseRequest
	{
		public GQY[] SourceIds;
		public IdFormatType DestinationFormat;
	}

	internal class AMW : ItemId
	{
		public TMW[] Q;
	}

	internal class OnlineMeetingSettings
	{
		public OnlineMeetingAccessLevelType AccessLevel;
		public LobbyBypassType LobbyBypass;
		public PresentersType Presenters;
	}

	internal class APY : GZY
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

	internal class ASY
	{
	}

	internal class DirectoryEntity
	{
		public object LegacyDn;
		public object ExternalDirectoryObjectId;
	}

	internal class AWY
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
		public MDY ParentFolderId;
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
		public HWY[] Attachments;
		public bool IsUnmodifiedSpecified;
		public String WebClientReadFormQueryString;
		public Body TextBody;
		public int Size;
		public RWY[] ResponseObjects;
		public byte[] InstanceKey;
		public bool IsSubmitted;
		public bool HasAttachmentsSpecified;
		public PredictedMessageActionType GroupingAction;
		public String ReminderMinutesBeforeStart;
		public String Preview;
		public bool IsSubmittedSpecified;
		public UDY[] YW;
		public bool GroupingActionSpecified;
		public bool SizeSpecified;
		public DateTime ReminderDueBy;
		public Body NormalizedBody;
	}

	internal class DailyRecurrence : CYY
	{
	}

	internal class AZY : OZY
	{
		public object FinalName;
		public object InitialName;
	}

	internal class UrlEntity : ExtractedEntity
	{
		public string Url;
	}

	internal class BBY : BaseRequest
	{
		public object SendMeetingInvitations;
		public GJY SavedItemFolderId;
		public bool SendMeetingInvitationsSpecified;
		public ArrayOfItems Items;
		public object MessageDisposition;
		public bool MessageDispositionSpecified;
	}

	internal class GetAppManifestsResponse : ResponseMessage
	{
		public byte[][] Manifests;
	}

	internal class BDY : BaseRequest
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

	internal class BIY : GZY
	{
		public object PhoneCallId;
	}

	internal class BMW
	{
		public string Result;
	}

	internal class AcceptSharingInvitation : ReferenceItemResponse
	{
	}

	internal class BPY : BaseRequest
	{
		public PRY UserConfiguration;
	}

	internal class BSY
	{
		public string Address;
		public string Name;
		public string RoutingType;
	}

	internal class BVY : HVY
	{
	}

	internal class BWY : HWY
	{
		public AWY M;
	}

	internal class BXW : ResponseMessage
	{
		public FXW ClientIntent;
	}

	internal class BYY
	{
		public string Name;
		public string Bias;
		public string Id;
	}

	internal class BZY : GZY
	{
		public ZMW CDRData;
	}

	internal class CancelCalendarItem : SmartResponse
	{
	}

	internal class CBY : GZY
	{
		public XDY[] ParentFolderIds;
		public object ContactDataShape;
		public object UnresolvedEntry;
		public object SearchScope;
		public bool ContactDataShapeSpecified;
		public object ReturnFullContactData;
	}

	internal class DistinguishedFolderId : XDY
	{
		public string ChangeKey;
		public DistinguishedFolderIdNameType Id;
		public BDY Mailbox;
	}

	internal class CDY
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

	internal class CFY : DFY
	{
	}

	internal class CHY : BaseRequest
	{
		public bool ImListMigrationCompleted;
	}

	internal class CIY : DIY
	{
		public OQY[] DelegateUsers;
		public DeliverMeetingRequestsType DeliverMeetingRequests;
		public bool DeliverMeetingRequestsSpecified;
	}

	internal class CMW : XXW
	{
		public string RecurringMasterId;
		public string ChangeKey;
		public int InstanceIndex;
	}

	internal class COY : Transition
	{
		public int Month;
		public string TimeOffset;
	}

	internal class CPY : GZY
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

	internal class CYY : DYY
	{
		public int Interval;
	}

	internal class CZY : PVY
	{
		public object C;
	}

	internal class SmartResponse : SmartResponseBase
	{
		public Body NewBodyContent;
	}

	internal class DBY : GZY
	{
		public object MailboxSmtpAddress;
	}

	internal class DCY : XDY
	{
		public string Id;
	}

	internal class GetUserRetentionPolicyTagsResponse : ResponseMessage
	{
		public CDY[] RetentionPolicyTags;
	}

	internal class DFY : BaseRequest
	{
		public XDY[] FolderIds;
		public GJY ToFolderId;
	}

	internal class DHY : BaseRequest
	{
	}

	internal class DIY : BaseRequest
	{
		public BDY Mailbox;
	}

	internal class DMW : XXW
	{
		public string ChangeKey;
		public string OccurrenceId;
	}

	internal class TransitionTarget
	{
		public string C;
		public TransitionTargetKindType Kind;
	}

	internal class DPY : GZY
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

	internal class DYY
	{
	}

	internal class DZY : PVY
	{
	}

	internal class AddressEntity : ExtractedEntity
	{
		public string Address;
		public object property_Address;
	}

	internal class EBY : BaseRequest
	{
		public GJY ArchiveSourceFolderId;
		public XXW[] ItemIds;
	}

	internal class AddNewTelUriContactToGroupResponse : ResponseMessage
	{
		public Persona Persona;
	}

	internal class PathToIndexedField : GDY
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

	internal class EHY : BaseRequest
	{
		public string ID;
	}

	internal class EIY : GZY
	{
		public string[] FolderNames;
		public BDY Mailbox;
	}

	internal class EMW
	{
		public SMW PercentPacketLoss;
		public SMW NMOSDegradation;
		public SMW NMOS;
		public SMW BurstLossDuration;
		public SMW Jitter;
		public long TotalAudioQualityCallsSampled;
		public SMW RoundTrip;
	}

	internal class MeetingRequest : MeetingMessage
	{
		public LegacyFreeBusyType LegacyFreeBusyStatus;
		public bool StartWallClockSpecified;
		public string Duration;
		public XWY[] RequiredAttendees;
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
		public XWY[] OptionalAttendees;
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
		public MWY Recurrence;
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
		public XWY[] Resources;
		public DateTime End;
		public bool MeetingRequestTypeSpecified;
		public bool AllowNewTimeProposalSpecified;
		public bool IsAllDayEvent;
		public AnnotatedPostalAddress EnhancedLocation;
		public ArrayOfItems ConflictingMeetings;
		public HYY MeetingTimeZone;
	}

	internal class EPY : GZY
	{
		public object XA;
	}

	internal class ESY : NSY
	{
		public string RuleId;
	}

	internal class EVY
	{
		public SortDirectionType Order;
	}

	internal class VotingOptionData
	{
		public SendPromptType SendPrompt;
		public string DisplayName;
		public bool SendPromptSpecified;
	}

	internal class NumberedRecurrence : LYY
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

	internal class FBY : GZY
	{
		public ItemShape ItemShape;
		public XXW[] ItemIds;
	}

	internal class FCY : ResponseMessage
	{
	}

	internal class FDY
	{
		public string Type;
		public string Number;
	}

	internal class FHY : BaseRequest
	{
		public object GW;
		public bool IsDebug;
		public bool IsDebugSpecified;
		public string[] RequestedExtensionIds;
	}

	internal class FIY : GZY
	{
		public object PhoneCallId;
	}

	internal class FMW : ResponseMessage
	{
		public XMW RecognitionId;
	}

	internal class SuppressReadReceipt : ReferenceItemResponse
	{
	}

	internal class FPY : BaseRequest
	{
		public SharingDataType DataType;
		public string SharedFolderId;
		public string SmtpAddress;
		public bool DataTypeSpecified;
	}

	internal class FSY
	{
		public bool ExcludeConflictsSpecified;
		public object AttendeeType;
		public BSY D;
		public bool ExcludeConflicts;
	}

	internal class FVY : BVY
	{
		public object C;
	}

	internal class CalendarItem : AWY
	{
		public LegacyFreeBusyType LegacyFreeBusyStatus;
		public bool StartWallClockSpecified;
		public string Duration;
		public XWY[] RequiredAttendees;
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
		public XWY[] OptionalAttendees;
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
		public MWY Recurrence;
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
		public XWY[] Resources;
		public DateTime End;
		public bool AllowNewTimeProposalSpecified;
		public bool IsAllDayEvent;
		public AnnotatedPostalAddress EnhancedLocation;
		public bool IsResponseRequestedSpecified;
		public ArrayOfItems ConflictingMeetings;
		public bool CalendarItemTypeSpecified;
		public DateTime RecurrenceId;
		public HYY MeetingTimeZone;
	}

	internal class FXW
	{
		public bool WouldRepair;
		public int Intent;
		public ItemId D;
		public bool J;
		public int ItemVersion;
		public ClientIntentMeetingInquiryActionType PredictedAction;
	}

	internal class TransitionsGroup
	{
		public string Id;
		public Transition[] D;
	}

	internal class FZY : BaseRequest
	{
		public XMW RecognitionId;
		public byte[] AudioData;
	}

	internal class Flag
	{
		public DateTime DueDate;
		public DateTime StartDate;
		public FlagStatusType FlagStatus;
		public DateTime CompleteDate;
		public bool O;
		public bool R;
		public bool T;
		public bool property_CompleteDateSet;
		public bool property_DueDateSet;
		public bool property_StartDateSet;
	}

	internal class GBY : GZY
	{
		public bool TraversalSpecified;
		public bool MailboxScopeSpecified;
		public ViewFilterType ViewFilter;
		public LVY[] SortOrder;
		public object Traversal;
		public MailboxSearchLocationType MailboxScope;
		public object ConversationShape;
		public object RJ;
		public GJY ParentFolderId;
		public bool ViewFilterSpecified;
		public GVY QueryString;
	}

	internal class AddImGroupResponse : ResponseMessage
	{
		public QDY ImGroup;
	}

	internal class GDY
	{
	}

	internal class GFY
	{
		public string D;
	}

	internal class GHY : BaseRequest
	{
		public string TelUriAddress;
		public string ImContactSipUriAddress;
		public ItemId GroupId;
		public string ImTelephoneNumber;
	}

	internal class GIY : BaseRequest
	{
		public string Watermark;
		public string SubscriptionId;
	}

	internal class GMW : ResponseMessage
	{
	}

	internal class MeetingMessage : TWY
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

	internal class GPY : GZY
	{
		public object GA;
		public ServiceConfigurationType[] RequestedConfiguration;
		public object NA;
	}

	internal class GSY
	{
		public byte[] SyncState;
		public ItemId ConversationId;
	}

	internal class GVY
	{
		public bool ReturnHighlightTermsSpecified;
		public bool ResetCacheSpecified;
		public bool ResetCache;
		public bool ReturnDeletedItemsSpecified;
		public bool ReturnHighlightTerms;
		public string R;
		public bool ReturnDeletedItems;
	}

	internal class SingleRecipient
	{
		public BDY D;
	}

	internal class GYY : RYY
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

	internal class HBY : BaseRequest
	{
		public object SendMeetingCancellations;
		public bool AffectedTaskOccurrencesSpecified;
		public bool SuppressReadReceipts;
		public AffectedTaskOccurrencesType AffectedTaskOccurrences;
		public bool SendMeetingCancellationsSpecified;
		public DisposalType DeleteType;
		public bool SuppressReadReceiptsSpecified;
		public XXW[] ItemIds;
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

	internal class HHY : BaseRequest
	{
	}

	internal class HIY : GZY
	{
		public object HoursElapsedSinceLastModified;
		public object ConfigurationObject;
	}

	internal class HMW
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

	internal class HOY
	{
		public LYY C;
		public DYY D;
		public object property_Recurrence;
		public object property_RecurrenceRange;
	}

	internal class HPY : GZY
	{
		public object WT;
	}

	internal class HSY
	{
		public ItemId ItemId;
		public object ActionType;
		public string NewReminderTime;
	}

	internal class HVY
	{
		public GDY D;
	}

	internal class HWY
	{
		public string ContentId;
		public string Name;
		public OMW AttachmentId;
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

	internal class HYY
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

	internal class IBY : GZY
	{
		public GJY SavedItemFolderId;
		public ZVY[] ItemChanges;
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

	internal class IHY : BaseRequest
	{
		public KSY[] Actions;
	}

	internal class IIY : GZY
	{
		public object ConfigurationObject;
		public string[] PromptNames;
	}

	internal class IMW : ResponseMessage
	{
		public BMW RecognitionResult;
	}

	internal class ReferenceItemResponse : RWY
	{
	}

	internal class IPY : BaseRequest
	{
		public object YT;
	}

	internal class ISY
	{
		public object RequestedView;
		public int MergedFreeBusyIntervalInMinutes;
		public Duration TimeWindow;
		public bool MergedFreeBusyIntervalInMinutesSpecified;
		public bool RequestedViewSpecified;
	}

	internal class IVY : PVY
	{
		public object C;
	}

	internal class ReferenceAttachment : HWY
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
		public BYY[] Periods;
		public object GetType;
		public TransitionsGroup Transitions;
		public string Name;
	}

	internal class IZY : GZY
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

	internal class JCY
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
		public RDY ImItemList;
	}

	internal class JFY : GZY
	{
		public ItemId[] ItemIds;
	}

	internal class JHY : BaseRequest
	{
		public PathToExtendedField[] ExtendedProperties;
	}

	internal class JIY : BaseRequest
	{
		public BSY UT;
	}

	internal class JMW : ResponseMessage
	{
		public RMW B;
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

	internal class JPY : GZY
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

	internal class JSY : ASY
	{
	}

	internal class GroupEntity : DirectoryEntity
	{
	}

	internal class JWY : TWY
	{
		public ItemId ReferenceItemId;
	}

	internal class RelativeMonthlyRecurrence : CYY
	{
		public DayOfWeekType DaysOfWeek;
		public DayOfWeekIndexType DayOfWeekIndex;
	}

	internal class JZY : OZY
	{
		public object BasePoint;
		public object Condition;
	}

	internal class TentativelyAcceptItem : MeetingRegistrationResponseObject
	{
	}

	internal class KBY : BaseRequest
	{
		public Restriction Restriction;
		public LVY[] SortOrder;
		public object PersonaShape;
		public QZY IndexedPageItemView;
		public Restriction AggregationRestriction;
		public GJY ParentFolderId;
		public string QueryString;
	}

	internal class GetImItemListResponse : ResponseMessage
	{
		public RDY ImItemList;
	}

	internal class KDY
	{
		public UDY[] D;
	}

	internal class KFY
	{
		public string D;
	}

	internal class KHY : BaseRequest
	{
		public ItemId GroupId;
		public ItemId ContactId;
	}

	internal class KIY : BaseRequest
	{
		public GJY SyncFolderId;
		public string SyncState;
		public ResponseShape FolderShape;
	}

	internal class KMW : ResponseMessage
	{
		public RMW B;
	}

	internal class PhoneNumberDictionaryEntry
	{
		public string C;
		public object D;
	}

	internal class KPY : GZY
	{
		public object BO;
		public bool ReturnQueueEventsSpecified;
		public object FO;
		public string Scope;
		public bool ReturnQueueEvents;
		public string DiagnosticsLevel;
		public string MessageTrackingReportId;
		public VJY[] Properties;
	}

	internal class KSY
	{
		public SetClientExtensionActionIdType ActionId;
		public ClientExtension ClientExtension;
		public string ExtensionId;
	}

	internal class KVY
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

	internal class KYY : RYY
	{
	}

	internal class KZY
	{
		public object CreateAction;
		public ItemId ItemId;
		public MDY ParentFolderId;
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

	internal class LBY : BaseRequest
	{
		public XDY[] ParentFolderIds;
		public Restriction Restriction;
		public ItemShape ItemShape;
		public LVY[] SortOrder;
		public object Traversal;
		public EVY MR;
		public object RJ;
		public GVY QueryString;
	}

	internal class RemoveImContactFromGroupResponse : ResponseMessage
	{
	}

	internal class PathToExtendedField : GDY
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

	internal class LFY
	{
		public string D;
	}

	internal class LHY : BaseRequest
	{
		public string DisplayName;
		public string ImAddress;
		public ItemId GroupId;
	}

	internal class LIY : BaseRequest
	{
		public string SubscriptionId;
	}

	internal class LMW : ResponseMessage
	{
		public NMW[] M;
	}

	internal class MeetingCancellation : MeetingMessage
	{
		public object BO;
		public string CalendarItemType;
		public bool FO;
		public string Location;
		public object LT;
		public bool MO;
		public object XO;
		public object YJ;
	}

	internal class LPY : GZY
	{
		public HSY[] ReminderItemActions;
	}

	internal class LSY
	{
		public PathToExtendedField[] AdditionalProperties;
		public object BaseShape;
	}

	internal class LVY
	{
		public object C;
		public GDY D;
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

	internal class LYY
	{
		public DateTime StartDate;
	}

	internal class LZY : GZY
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

	internal class MBY : GZY
	{
		public YZY[] FolderChanges;
	}

	internal class MCY : ResponseMessage
	{
		public ClientExtension[] ClientExtensions;
		public string RawMasterTableXml;
	}

	internal class MDY : XDY
	{
		public string ChangeKey;
		public string Id;
	}

	internal class MHY : GZY
	{
		public XDY[] FolderIds;
		public bool SuppressReadReceipts;
		public bool ReadFlag;
	}

	internal class MIY : GZY
	{
		public BDY[] Recipients;
		public object MailTipsRequested;
		public BDY SendingAs;
	}

	internal class GetUserPhotoResponse : ResponseMessage
	{
		public byte[] PictureData;
		public bool HasChanged;
	}

	internal class SmartResponseBase : RWY
	{
	}

	internal class MPY : BaseRequest
	{
		public string[] Recipients;
		public string SenderSmtpAddress;
		public MDY IdOfFolderToShare;
	}

	internal class MVY : BVY
	{
		public object C;
	}

	internal class MWY
	{
		public LYY C;
		public DYY D;
	}

	internal class ItemId : XXW
	{
		public string ChangeKey;
		public string Id;
	}

	internal class AbsoluteDateTransition : Transition
	{
		public DateTime DateTime;
	}

	internal class MZY : BaseRequest
	{
		public object SizeRequested;
		public string Email;
	}

	internal class ExtractedEntity
	{
		public EmailPositionType[] D;
		public EmailPositionType[] property_Name;
	}

	internal class NBY : BaseRequest
	{
		public bool SaveItemToFolder;
		public GJY SavedItemFolderId;
		public XXW[] ItemIds;
	}

	internal class AddImContactToGroupResponse : ResponseMessage
	{
	}

	internal class NDY : GDY
	{
		public UnindexedFieldURIType FieldURI;
	}

	internal class NFY
	{
		public object D;
	}

	internal class NHY : BaseRequest
	{
		public object DisableReason;
		public string ID;
	}

	internal class NIY : GZY
	{
		public object RJ;
	}

	internal class NMW
	{
		public long MissedCalls;
		public long FailedCalls;
		public long AutoAttendantCalls;
		public long OutboundCalls;
		public DateTime Date;
		public EMW AudioMetricsAverages;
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
		public MWY Recurrence;
		public bool EndSpecified;
		public bool ProposedStartSpecified;
		public bool ProposedEndSpecified;
		public DateTime End;
		public AnnotatedPostalAddress EnhancedLocation;
	}

	internal class NPY : GZY
	{
		public object BA;
		public bool FA;
		public bool EndTimeSpecified;
		public bool MaxItemsSpecified;
		public int MaxItems;
		public DateTime BeginTime;
		public bool BeginTimeSpecified;
		public DateTime EndTime;
	}

	internal class NSY
	{
	}

	internal class AggregateOn
	{
		public AggregateType Aggregate;
		public GDY D;
	}

	internal class VotingInformation
	{
		public string VotingResponse;
		public VotingOptionData[] UserOptions;
	}

	internal class EndDateRecurrence : LYY
	{
		public DateTime EndDate;
	}

	internal class NZY : GZY
	{
		public object GlobalObjectId;
		public object StateDefinition;
	}

	internal class ReplyToItem : SmartResponse
	{
	}

	internal class OBY : GZY
	{
		public YMW[] AttachmentIds;
	}

	internal class OCY
	{
		public string[] Attributions;
		public object Value;
	}

	internal class RemoveImGroupResponse : ResponseMessage
	{
	}

	internal class OFY : BaseRequest
	{
		public XDY[] FolderIds;
		public object DeleteType;
	}

	internal class OHY : BaseRequest
	{
		public ItemId GroupId;
	}

	internal class OIY : DIY
	{
		public AQY[] UserIds;
		public bool IncludePermissions;
	}

	internal class OMW : YMW
	{
		public string RootItemId;
		public string RootItemChangeKey;
	}

	internal class AnnotatedPostalAddress
	{
		public string Annotation;
		public string DisplayName;
		public JCY PostalAddress;
	}

	internal class OPY : GZY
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
		public AWY[] D;
	}

	internal class RelativeYearlyRecurrence : DYY
	{
		public string DaysOfWeek;
		public MonthNamesType Month;
		public DayOfWeekIndexType DayOfWeekIndex;
	}

	internal class OZY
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

	internal class PBY : BaseRequest
	{
		public PVY[] Updates;
		public HWY[] Attachments;
		public bool MakeItemImmutable;
		public bool MakeItemImmutableSpecified;
		public ItemId ItemId;
	}

	internal class MarkAsJunkResponseMessage : ResponseMessage
	{
		public ItemId MovedItemId;
	}

	internal class PDY
	{
		public object BodyType;
		public string Value;
	}

	internal class DateTimePrecisionType : SoapHeader
	{
		public string[] M;
	}

	internal class PHY : BaseRequest
	{
		public string EmailText;
		public string DisclaimerText;
		public string PortalText;
		public string ImageBase64;
	}

	internal class PIY : GZY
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
		public string C;
		public string HeaderName;
		public object property_HeaderValue;
	}

	internal class PPY : BaseRequest
	{
		public object OT;
		public object YT;
	}

	internal class PSY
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

	internal class PVY : HVY
	{
	}

	internal class PWY : HWY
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

	internal class PZY : GZY
	{
		public object GatewayGuid;
		public object DailPlanGuid;
		public object GroupRecordsBy;
	}

	internal class RemoveItem : RWY
	{
	}

	internal class QBY : GZY
	{
		public ItemId PersonaId;
		public BDY EmailAddress;
	}

	internal class QCY
	{
		public string[] Attributions;
		public object Value;
	}

	internal class QDY
	{
		public ItemId[] MemberCorrelationKey;
		public string GroupType;
		public string DisplayName;
		public string SmtpAddress;
		public ItemId ExchangeStoreId;
		public KDY ExtendedProperties;
	}

	internal class QFY : GZY
	{
		public XDY[] FolderIds;
		public ResponseShape FolderShape;
	}

	internal class QHY : BaseRequest
	{
		public string DisplayName;
	}

	internal class QIY : GZY
	{
		public object SyncScope;
		public int MaxChangesReturned;
		public ItemShape ItemShape;
		public GJY SyncFolderId;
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
		public object J;
		public string State;
		public string PostalCode;
	}

	internal class QPY : GZY
	{
		public string MailboxSmtpAddress;
	}

	internal class QSY
	{
		public ASY D;
	}

	internal class QVY
	{
		public GDY[] AdditionalProperties;
		public object BaseShape;
	}

	internal class WellKnownResponseObject : RWY
	{
	}

	internal class QYY : RYY
	{
	}

	internal class QZY : OZY
	{
		public object Offset;
		public object BasePoint;
	}

	internal class ProposeNewTime : RWY
	{
	}

	internal class RBY : BaseRequest
	{
		public object Association;
		public object Master;
	}

	internal class RCY
	{
		public string[] Attributions;
		public string[] Values;
	}

	internal class RDY
	{
		public Persona[] Personas;
		public QDY[] Groups;
	}

	internal class RFY : GZY
	{
		public KZY[] Items;
	}

	internal class RHY : BaseRequest
	{
		public string DisplayName;
		public string SmtpAddress;
	}

	internal class RIY : BaseRequest
	{
		public object BT;
		public object IT;
		public FSY[] MailboxDataArray;
		public object RC;
	}

	internal class RMW
	{
		public bool LockedOut;
		public bool IsValid;
		public string PIN;
		public bool PinExpired;
		public bool FirstTimeUser;
	}

	internal class EmailAddressDictionaryEntry
	{
		public object A;
		public string Name;
		public object D;
		public string J;
		public string RoutingType;
		public bool T;
	}

	internal class RPY : GZY
	{
		public bool RemoveOutlookRuleBlobSpecified;
		public NSY[] Operations;
		public string MailboxSmtpAddress;
		public bool RemoveOutlookRuleBlob;
	}

	internal class RSY : ASY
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

	internal class RWY : JWY
	{
		public string ObjectName;
	}

	internal class RYY : CYY
	{
	}

	internal class RZY : OZY
	{
		public object Denominator;
		public object Numerator;
	}

	internal class TaskSuggestion : ExtractedEntity
	{
		public EmailUser[] Assignees;
		public string TaskString;
	}

	internal class SBY : GZY
	{
		public bool ReturnNewItemIdsSpecified;
		public bool ReturnNewItemIds;
		public GJY ToFolderId;
		public XXW[] ItemIds;
	}

	internal class AddNewImContactToGroupResponse : ResponseMessage
	{
		public Persona Persona;
	}

	internal class PathToUnindexedField : GDY
	{
		public UnindexedFieldURIType FieldURI;
	}

	internal class TimeZoneContextType : SoapHeader
	{
		public object TimeZoneDefinition;
	}

	internal class SHY : BaseRequest
	{
		public byte[] Manifest;
	}

	internal class SIY : GZY
	{
		public bool ReturnFullTimeZoneDataSpecified;
		public string[] Ids;
		public bool ReturnFullTimeZoneData;
	}

	internal class SMW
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

	internal class SPY : GZY
	{
	}

	internal class SSY : NSY
	{
		public Rule Rule;
	}

	internal class SVY : EVY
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

	internal class NoEndRecurrence : LYY
	{
	}

	internal class SZY : GZY
	{
		public RMW PinInfo;
		public object UserUMMailboxPolicyGuid;
	}

	internal class PostReplyItemBase : RWY
	{
	}

	internal class TBY : GZY
	{
		public object Identity;
		public string[] Properties;
	}

	internal class TCY
	{
		public string[] Attributions;
		public object Value;
	}

	internal class RemoveContactFromImListResponse : ResponseMessage
	{
	}

	internal class TFY : GZY
	{
		public XQY[] Folders;
		public GJY ParentFolderId;
	}

	internal class THY : BaseRequest
	{
		public PathToExtendedField[] ExtendedProperties;
		public XXW[] ContactIds;
		public XXW[] GroupIds;
	}

	internal class TIY : BaseRequest
	{
		public object HT;
		public BSY UT;
	}

	internal class TMW
	{
		public bool A;
		public bool C;
		public object D;
		public bool J;
		public object O;
		public bool Q;
		public bool CompareOriginalStartTime;
		public int Count;
	}

	internal class TOY : AWY
	{
		public string Alias;
		public object AR;
		public string MiddleName;
		public string SpouseName;
		public bool CQ;
		public object DQ;
		public EmailAddressDictionaryEntry[] EmailAddresses;
		public string JobTitle;
		public string Nickname;
		public string Surname;
		public BDY[] DirectReports;
		public string Department;
		public string DisplayName;
		public object HR;
		public string Initials;
		public string Profession;
		public object JQ;
		public string BusinessHomePage;
		public string DirectoryId;
		public object KR;
		public string Generation;
		public string CompanyName;
		public bool MR;
		public ImAddressDictionaryEntry[] ImAddresses;
		public string PhoneticLastName;
		public string AssistantName;
		public string GivenName;
		public bool PR;
		public byte[][] MSExchangeCertificate;
		public string[] Companies;
		public byte[][] UserSMIMECertificate;
		public string[] Children;
		public string FileAs;
		public string Manager;
		public string Notes;
		public bool TR;
		public object UQ;
		public bool UR;
		public object VJ;
		public string Mileage;
		public string PhoneticFullName;
		public PhysicalAddressDictionaryEntry[] PhysicalAddresses;
		public CompleteName CompleteName;
		public object XR;
		public string PhoneticFirstName;
		public PhoneNumberDictionaryEntry[] PhoneNumbers;
		public bool ZJ;
		public string OfficeLocation;
	}

	internal class TPY : GZY
	{
		public bool ExpandGroupMembershipSpecified;
		public bool ExpandGroupMembership;
		public string SearchFilter;
	}

	internal class TSY : ASY
	{
		public string AttendeeLocation;
		public string OrganizerLocation;
	}

	internal class UserEntity : DirectoryEntity
	{
	}

	internal class TWY : AWY
	{
		public BDY[] ReplyTo;
		public byte[] ConversationIndex;
		public bool IsReadSpecified;
		public bool IsRead;
		public BDY[] ToRecipients;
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
		public BDY[] CcRecipients;
		public SingleRecipient ReceivedBy;
		public BDY[] BccRecipients;
		public bool IsResponseRequested;
		public SingleRecipient From;
		public bool IsResponseRequestedSpecified;
		public bool IsReadReceiptRequested;
	}

	internal class WeeklyRecurrence : CYY
	{
		public string DaysOfWeek;
		public string FirstDayOfWeek;
	}

	internal class TZY : OZY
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

	internal class UBY : GZY
	{
		public KVY[] ConversationActions;
	}

	/// <summary>
	/// AddDistributionGroupToImListResponse: the same ImGroup payload as AddImGroupResponse.
	/// </summary>
	internal class AddDistributionGroupToImListResponse : AddImGroupResponse
	{
	}

	internal class UDY
	{
		public object C;
		public PathToExtendedField ExtendedFieldURI;
	}

	internal class UFY
	{
		public string D;
	}

	internal class UHY : BaseRequest
	{
		public ItemId GroupId;
		public ItemId ContactId;
	}

	internal class UIY : GZY
	{
		public int ConnectionTimeout;
		public string[] SubscriptionIds;
	}

	internal class UMW : ResponseMessage
	{
	}

	internal class ImAddressDictionaryEntry
	{
		public string C;
		public object D;
	}

	internal class UPY : GZY
	{
		public object AA;
		public string Scope;
		public object JA;
		public object KA;
		public DateTime StartDateTime;
		public bool StartDateTimeSpecified;
		public string Domain;
		public string MessageId;
		public string Subject;
		public object TA;
		public string ServerHint;
		public DateTime EndDateTime;
		public string DiagnosticsLevel;
		public VJY[] Properties;
		public bool EndDateTimeSpecified;
	}

	internal class USY
	{
		public bool EnabledOnly;
		public string[] UserDisabledExtensions;
		public string[] UserEnabledExtensions;
		public string UserId;
		public bool EnabledOnlySpecified;
	}

	internal class UVY
	{
		public GDY[] AdditionalProperties;
		public object D;
	}

	internal class AcceptItem : MeetingRegistrationResponseObject
	{
	}

	internal class UYY : RYY
	{
	}

	internal class ResponseShape
	{
		public GDY[] AdditionalProperties;
		public object BaseShape;
	}

	internal class EmailUser
	{
		public string UserId;
		public string Name;
	}

	internal class VBY : SBY
	{
	}

	internal class DisableAppResponse : ResponseMessage
	{
	}

	internal class VDY
	{
		public string[] Value;
	}

	internal class ExchangeImpersonationType : SoapHeader
	{
		public NFY ConnectingSID;
	}

	internal class VHY : BaseRequest
	{
		public bool MoveItem;
		public bool IsJunk;
		public XXW[] ItemIds;
	}

	internal class VIY : GZY
	{
		public BDY Mailbox;
	}

	internal class VMW : ResponseMessage
	{
		public ZMW[] DC;
	}

	internal class PostItem : AWY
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

	internal class VPY : GZY
	{
		public object MA;
	}

	internal class VSY : NSY
	{
		public Rule Rule;
	}

	internal class GroupBy : EVY
	{
		public AggregateOn AggregateOn;
		public GDY O;
	}

	internal class MimeContent
	{
		public string C;
		public string CharacterSet;
	}

	internal class MailboxCultureType : SoapHeader
	{
		public string C;
	}

	internal class OccurrenceInfo
	{
		public DateTime OriginalStart;
		public DateTime Start;
		public ItemId ItemId;
		public DateTime End;
	}

	internal class VZY : GZY
	{
		public RMW PinInfo;
		public object UserUMMailboxPolicyGuid;
	}

	internal class ForwardItem : SmartResponse
	{
	}

	internal class WBY : GZY
	{
		public WVY[] TokenRequests;
	}

	internal class WCY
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

	internal class WFY : DFY
	{
	}

	internal class WHY : BaseRequest
	{
		public string NewDisplayName;
		public ItemId GroupId;
	}

	internal class WIY : DIY
	{
		public AQY[] UserIds;
	}

	internal class WMW : XXW
	{
		public string RootItemId;
		public string RootItemChangeKey;
	}

	internal class RecurringDayTransition : COY
	{
		public int Occurrence;
		public string DayOfWeek;
	}

	internal class WPY : GZY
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

	internal class AbsoluteMonthlyRecurrence : CYY
	{
		public int DayOfMonth;
	}

	internal class ItemShape
	{
		public object BodyType;
		public GDY[] AdditionalProperties;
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

	internal class XBY : BaseRequest
	{
		public GJY ParentFolderId;
		public XQY[] RelativeFolderPath;
	}

	internal class XCY : ResponseMessage
	{
		public string PortalText;
		public string ImageBase64;
		public string EmailText;
		public string DisclaimerText;
	}

	internal class XDY
	{
	}

	internal class XHY : BaseRequest
	{
		public bool MailboxScopeSpecified;
		public ItemShape ItemShape;
		public GSY[] Conversations;
		public ConversationNodeSortOrder SortOrder;
		public MailboxSearchLocationType MailboxScope;
		public bool SortOrderSpecified;
		public XDY[] FoldersToIgnore;
		public int MaxItemsToReturn;
		public bool MaxItemsToReturnSpecified;
	}

	internal class XIY : GZY
	{
		public object DialString;
		public ItemId ItemId;
	}

	internal class XMW
	{
		public string RequestId;
	}

	internal class AddItemToMyCalendar : RWY
	{
	}

	internal class XPY : GZY
	{
		public MDY SharingFolderId;
	}

	internal class XVY : BVY
	{
	}

	internal class XWY
	{
		public DateTime LastResponseTime;
		public ResponseTypeType ResponseType;
		public BDY Mailbox;
		public DateTime ProposedStart;
		public bool ResponseTypeSpecified;
		public DateTime ProposedEnd;
		public bool ProposedStartSpecified;
		public bool LastResponseTimeSpecified;
		public bool ProposedEndSpecified;
	}

	internal class XXW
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

	internal class YBY : GZY
	{
		public YMW[] AttachmentIds;
		public YVY AttachmentShape;
	}

	internal class YCY
	{
		public string[] Attributions;
		public string Value;
	}

	internal class SetImGroupResponse : ResponseMessage
	{
	}

	internal class YFY : GZY
	{
		public bool DeleteSubFolders;
		public XDY[] FolderIds;
		public object DeleteType;
	}

	internal class YHY : BaseRequest
	{
		public ItemId GroupId;
	}

	internal class YIY : DIY
	{
		public OQY[] DelegateUsers;
		public DeliverMeetingRequestsType DeliverMeetingRequests;
		public bool DeliverMeetingRequestsSpecified;
	}

	internal class YMW : XXW
	{
		public string Id;
	}

	internal class RecurringDateTransition : COY
	{
		public int Day;
	}

	internal class YPY : GZY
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

	internal class AbsoluteYearlyRecurrence : DYY
	{
		public int DayOfMonth;
		public MonthNamesType Month;
	}

	internal class YZY
	{
		public BVY[] Updates;
		public object D;
	}

	internal class PhoneEntity : ExtractedEntity
	{
		public string PhoneString;
		public string Type;
		public string OriginalPhoneString;
	}

	internal class ZBY : SBY
	{
	}

	internal class UninstallAppResponse : ResponseMessage
	{
	}

	internal class Persona
	{
		public DateTime CreationTime;
		public string MiddleName;
		public QCY[] ExtendedProperties;
		public YCY[] MiddleNames;
		public OCY[] WorkFaxes;
		public string DisplayNameFirstLast;
		public int RelevanceScore;
		public OCY[] HomeFaxes;
		public YCY[] AssistantNames;
		public string PersonaType;
		public YCY[] Hobbies;
		public YCY[] FileAses;
		public OCY[] Pagers;
		public ItemId D;
		public string FileAs;
		public YCY[] Schools;
		public YCY[] DisplayNames;
		public OCY[] OtherPhones2;
		public string Location;
		public OCY[] HomePhones;
		public TCY[] BusinessAddresses;
		public bool RelevanceScoreSpecified;
		public OCY[] OrganizationMainPhones;
		public YCY[] Professions;
		public string Title;
		public YCY[] YomiLastNames;
		public YCY[] ImAddresses;
		public string ImAddress;
		public OCY[] AssistantPhoneNumbers;
		public YCY[] Departments;
		public string DisplayName;
		public string WorkCity;
		public OCY[] CarPhones;
		public YCY[] Managers;
		public BodyContentAttributedValue[] Bodies;
		public string Generation;
		public YCY[] Generations;
		public ACY[] Emails2;
		public string YomiFirstName;
		public YCY[] YomiCompanyNames;
		public YCY[] PersonalHomePages;
		public string HomeCitySortKey;
		public string Department;
		public OCY[] BusinessPhoneNumbers;
		public YCY[] ImAddresses2;
		public string DisplayNameLastFirst;
		public WCY[] Attributions;
		public OCY[] OtherTelephones;
		public RCY[] Children;
		public string WorkCitySortKey;
		public string CompanyName;
		public OCY[] BusinessPhoneNumbers2;
		public YCY[] ImAddresses3;
		public string PersonaObjectStatus;
		public string GivenName;
		public YCY[] Locations;
		public YCY[] GivenNames;
		public OCY[] TTYTDDPhoneNumbers;
		public string HomeCity;
		public OCY[] CallbackPhones;
		public YCY[] CompanyNames;
		public string DisplayNameLastFirstSortKey;
		public string YomiCompanyName;
		public YCY[] Initials;
		public YCY[] BusinessHomePages;
		public string DisplayNameFirstLastSortKey;
		public string Nickname;
		public YCY[] Nicknames;
		public ACY[] Emails3;
		public BDY EmailAddress;
		public OCY[] HomePhones2;
		public TCY[] HomeAddresses;
		public bool CreationTimeSpecified;
		public string Surname;
		public YCY[] Surnames;
		public ACY[] Emails1;
		public string CompanyNameSortKey;
		public string YomiLastName;
		public YCY[] YomiFirstNames;
		public YCY[] OfficeLocations;
		public string DisplayNameFirstLastHeader;
		public BDY[] EmailAddresses;
		public OCY[] MobilePhones;
		public TCY[] OtherAddresses;
		public string FileAsId;
		public YCY[] WeddingAnniversaries;
		public YCY[] FileAsIds;
		public OCY[] RadioPhones;
		public MDY[] FolderIds;
		public OCY[] OtherFaxes;
		public YCY[] SpouseNames;
		public string DisplayNamePrefix;
		public YCY[] Birthdays;
		public YCY[] DisplayNamePrefixes;
		public OCY[] TelexNumbers;
		public string DisplayNameLastFirstHeader;
		public FDY PhoneNumber;
		public OCY[] MobilePhones2;
		public YCY[] Titles;
	}

	internal class RequestServerVersion : SoapHeader
	{
		public ExchangeVersionType Version;
	}

	internal class ZHY : BaseRequest
	{
	}

	internal class ZIY : GZY
	{
		public object ConfigurationObject;
		public object PromptName;
	}

	internal class ZMW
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
		public HMW AudioQualityMetrics;
		public string UMServerName;
		public string CalleeLegacyExchangeDN;
		public string IPGatewayAddress;
		public string CalledPhoneNumber;
		public string DialedString;
		public string CallerMailboxAlias;
		public string CallerPhoneNumber;
	}

	internal class ZOY : AWY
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
		public string[] LK;
		public HOY Recurrence;
		public string Owner;
		public bool IsRecurringSpecified;
		public TaskDelegateStateType DelegationState;
		public TaskStatusType Status;
		public bool IsAssignmentEditableSpecified;
		public int ChangeCount;
		public string[] QR;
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

	internal class ZPY : GZY
	{
		public object CT;
		public string SharePointSiteUrl;
		public object MA;
	}

	internal class ZSY
	{
		public System.Xml.XmlElement D;
	}

	internal class ZVY
	{
		public PVY[] Updates;
		public XXW D;
	}

	internal class Body
	{
		public string A;
		public bool IsTruncated;
		public BodyTypeType BodyType;
		public bool IsTruncatedSpecified;
	}

	internal class SetUserOofSettingsResponse
	{
		public object D;
	}

	internal class DeletedOccurrence
	{
		public DateTime Start;
	}

	internal class ZZY : GZY
	{
		public object KeepProperties;
	}

}
