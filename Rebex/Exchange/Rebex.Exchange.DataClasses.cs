using System;

namespace Rebex.Exchange
{
    /// <summary>
    /// Contact-style record. Its member list is an array of CTY, which is null until assigned, so
    /// readers must handle null as well as empty.
    /// </summary>
    internal class DistributionList : Item
    {
        public string DisplayName;

        public string FileAs;

        /// <summary>
        /// Enum fields default to the enum's zero value, so an unset field still holds a
        /// valid-looking value.
        /// </summary>
        public ContactSourceType ContactSource;

        public bool ContactSourceSpecified;

        public DistributionListMember[] Members;
    }

    /// <summary>
    /// One member entry of DTY. D is a single EwsEmailAddress, not an array.
    /// </summary>
    internal class DistributionListMember
    {
        public EwsEmailAddress Mailbox;

        public MemberStatusType Status;

        public bool StatusSpecified;

        public string Key;
    }

    /// <summary>
    /// Response wrapper that carries a single YTY payload. It inherits everything else from ResponseMessage.
    /// </summary>
    internal class GetNonIndexableItemDetailsResponseMessage : ResponseMessage
    {
        public NonIndexableItemDetailsResult NonIndexableItemDetailsResult;
    }

    /// <summary>
    /// The two arrays are separate fields and may differ in length; nothing here ties an OTY to an
    /// ATY by index.
    /// </summary>
    internal class NonIndexableItemDetailsResult
    {
        public NonIndexableItemDetail[] Items;

        public FailedMailbox[] FailedMailboxes;
    }

    /// <summary>
    /// Index entry with an error code (C). The DateTime Q defaults to DateTime.MinValue when never
    /// set, so MinValue cannot be told apart from an absent value.
    /// </summary>
    internal class NonIndexableItemDetail
    {
        public ItemId ItemId;

        public ItemIndexErrorType ErrorCode;

        public string ErrorDescription;

        public bool IsPartiallyIndexed;

        public bool IsPermanentFailure;

        public string SortValue;

        public int AttemptCount;

        public System.DateTime LastAttemptTime;

        public bool LastAttemptTimeSpecified;

        public string AdditionalInfo;
    }

    internal class FailedMailbox
    {
        public string Mailbox;

        public int ErrorCode;

        public string ErrorMessage;

        public bool IsArchive;
    }

    /// <summary>
    /// List response whose entries are JTY records.
    /// </summary>
    internal class GetNonIndexableItemStatisticsResponseMessage : ResponseMessage
    {
        public NonIndexableItemStatistic[] NonIndexableItemStatistics;
    }

    internal class NonIndexableItemStatistic
    {
        public string Mailbox;

        /// <summary>
        /// C is a long, so values beyond the int range are carried without truncation.
        /// </summary>
        public long ItemCount;

        public string ErrorMessage;
    }

    /// <summary>
    /// RTY and UTY have the same shape: both carry one QTY in BC. They differ only by type, so code
    /// that switches on the runtime type must handle both.
    /// </summary>
    internal class SetHoldOnMailboxesResponseMessage : ResponseMessage
    {
        public MailboxHoldResult MailboxHoldResult;
    }

    internal class MailboxHoldResult
    {
        public string HoldId;

        public string Query;

        public MailboxHoldStatus[] MailboxHoldStatuses;
    }

    /// <summary>
    /// Hold entry. C is a HoldStatusType and starts at that enum's zero value.
    /// </summary>
    internal class MailboxHoldStatus
    {
        public string Mailbox;

        public HoldStatusType Status;

        public string AdditionalInfo;
    }

    internal class GetHoldOnMailboxesResponseMessage : ResponseMessage
    {
        public MailboxHoldResult MailboxHoldResult;
    }

    internal class GetDiscoverySearchConfigurationResponseMessage : ResponseMessage
    {
        public DiscoverySearchConfiguration[] DiscoverySearchConfigurations;
    }

    internal class DiscoverySearchConfiguration
    {
        public string SearchId;

        public string SearchQuery;

        public SearchableMailbox[] SearchableMailboxes;

        public string InPlaceHoldIdentity;

        public string ManagedByOrganization;

        public string Language;
    }

    internal class SearchableMailbox
    {
        public string Guid;

        public string PrimarySmtpAddress;

        public bool IsExternalMailbox;

        public string ExternalEmailAddress;

        public string DisplayName;

        public bool IsMembershipGroup;

        public string ReferenceId;
    }

    internal class SearchMailboxesResponseMessage : ResponseMessage
    {
        public SearchMailboxesResult SearchMailboxesResult;
    }

    /// <summary>
    /// Search result aggregate. It has several independent arrays, any of which may be null; the
    /// long counters start at 0.
    /// </summary>
    internal class SearchMailboxesResult
    {
        public MailboxQuery[] SearchQueries;

        public SearchResultType ResultType;

        public long ItemCount;

        public long Size;

        public int PageItemCount;

        public long PageItemSize;

        public KeywordStat[] KeywordStats;

        public SearchPreviewItem[] Items;

        public FailedMailbox[] FailedMailboxes;

        public Refiner[] Refiners;

        /// <summary>
        /// MailboxStat entries carry two long counters (ItemCount and Size) next to two strings.
        /// </summary>
        public MailboxStat[] MailboxStats;
    }

    internal class MailboxQuery
    {
        public string Query;

        public MailboxSearchScope[] MailboxSearchScopes;
    }

    internal class MailboxSearchScope
    {
        public string Mailbox;

        public MailboxSearchLocationType SearchScope;

        public ExtendedAttribute[] ExtendedAttributes;
    }

    internal class ExtendedAttribute
    {
        public string Name;

        public string Value;
    }

    internal class KeywordStat
    {
        public string Keyword;

        public int ItemHits;

        public long Size;
    }

    /// <summary>
    /// Item preview record. Each DateTime is followed by a bool, and each defaults to MinValue.
    /// </summary>
    internal class SearchPreviewItem
    {
        public ItemId Id;

        public PreviewItemMailbox Mailbox;

        public ItemId ParentId;

        public string ItemClass;

        public string UniqueHash;

        public string SortValue;

        public string OwaLink;

        public string Sender;

        public string[] ToRecipients;

        public string[] CcRecipients;

        public string[] BccRecipients;

        public System.DateTime CreatedTime;

        public bool CreatedTimeSpecified;

        public System.DateTime ReceivedTime;

        public bool ReceivedTimeSpecified;

        public System.DateTime SentTime;

        public bool SentTimeSpecified;

        public string Subject;

        public long Size;

        public bool SizeSpecified;

        public string Preview;

        public ImportanceChoicesType Importance;

        public bool ImportanceSpecified;

        public bool Read;

        public bool ReadSpecified;

        public bool HasAttachment;

        public bool HasAttachmentSpecified;

        /// <summary>
        /// NonEmptyArrayOfExtendedProperty is a reference, null unless assigned.
        /// </summary>
        public NonEmptyArrayOfExtendedProperty ExtendedProperties;
    }

    internal class PreviewItemMailbox
    {
        public string MailboxId;

        public string PrimarySmtpAddress;
    }

    internal class Refiner
    {
        public string Name;

        public string Value;

        public long Count;

        public string Token;
    }

    internal class MailboxStat
    {
        public string MailboxId;

        public string DisplayName;

        public long ItemCount;

        public long Size;
    }

    /// <summary>
    /// GetSearchableMailboxesResponse reuses NTY and ATY from the other responses rather than defining its own entry types.
    /// </summary>
    internal class GetSearchableMailboxesResponse : ResponseMessage
    {
        public SearchableMailbox[] SearchableMailboxes;

        public FailedMailbox[] FailedMailboxes;
    }

    internal class MailboxStatisticsSearchResponse : ResponseMessage
    {
        public MailboxStatisticsSearchResult MailboxStatisticsSearchResult;
    }

    internal class MailboxStatisticsSearchResult
    {
        public UserMailbox UserMailbox;

        public KeywordStat KeywordStatisticsSearchResult;
    }

    /// <summary>
    /// Reused by MailboxStatisticsSearchResult together with KeywordStat.
    /// </summary>
    internal class UserMailbox
    {
        public string Id;

        public bool IsArchive;
    }

    internal class UpdateInboxRulesResponse : ResponseMessage
    {
        public RuleOperationError[] RuleOperationErrors;
    }

    /// <summary>
    /// Rule error group: OperationIndex is an int, ValidationErrors lists the individual RuleValidationError errors.
    /// </summary>
    internal class RuleOperationError
    {
        public int OperationIndex;

        public RuleValidationError[] ValidationErrors;
    }

    internal class RuleValidationError
    {
        public RuleFieldURIType FieldURI;

        public RuleValidationErrorCodeType ErrorCode;

        public string ErrorMessage;

        public string FieldValue;
    }

    internal class GetInboxRulesResponse : ResponseMessage
    {
        public bool OutlookRuleBlobExists;

        public bool OutlookRuleBlobExistsSpecified;

        public Rule[] InboxRules;
    }

    /// <summary>
    /// Rule record. Conditions and Exceptions are both RulePredicates, so the same predicate shape is used twice. Actions holds the
    /// actions (RuleActions).
    /// </summary>
    internal class Rule
    {
        public string RuleId;

        public string DisplayName;

        public int Priority;

        public bool IsEnabled;

        public bool IsNotSupported;

        public bool IsNotSupportedSpecified;

        public bool IsInError;

        public bool IsInErrorSpecified;

        public RulePredicates Conditions;

        public RulePredicates Exceptions;

        public RuleActions Actions;
    }

    /// <summary>
    /// Predicate set with many independent flags. Every bool defaults to false and every array to
    /// null, so an unset instance matches the shape of an empty predicate.
    /// </summary>
    internal class RulePredicates
    {
        public string[] Categories;

        public string[] ContainsBodyStrings;

        public string[] ContainsHeaderStrings;

        public string[] ContainsRecipientStrings;

        public string[] ContainsSenderStrings;

        public string[] ContainsSubjectOrBodyStrings;

        public string[] ContainsSubjectStrings;

        public FlaggedForActionType FlaggedForAction;

        public bool FlaggedForActionSpecified;

        public EwsEmailAddress[] FromAddresses;

        public string[] FromConnectedAccounts;

        public bool HasAttachments;

        public bool HasAttachmentsSpecified;

        public ImportanceChoicesType Importance;

        public bool ImportanceSpecified;

        public bool IsApprovalRequest;

        public bool IsApprovalRequestSpecified;

        public bool IsAutomaticForward;

        public bool IsAutomaticForwardSpecified;

        public bool IsAutomaticReply;

        public bool IsAutomaticReplySpecified;

        public bool IsEncrypted;

        public bool IsEncryptedSpecified;

        public bool IsMeetingRequest;

        public bool IsMeetingRequestSpecified;

        public bool IsMeetingResponse;

        public bool IsMeetingResponseSpecified;

        public bool IsNDR;

        public bool IsNDRSpecified;

        public bool IsPermissionControlled;

        public bool IsPermissionControlledSpecified;

        public bool IsReadReceipt;

        public bool IsReadReceiptSpecified;

        public bool IsSigned;

        public bool IsSignedSpecified;

        public bool IsVoicemail;

        public bool IsVoicemailSpecified;

        public string[] ItemClasses;

        public string[] MessageClassifications;

        public bool NotSentToMe;

        public bool NotSentToMeSpecified;

        public bool SentCcMe;

        public bool SentCcMeSpecified;

        public bool SentOnlyToMe;

        public bool SentOnlyToMeSpecified;

        public EwsEmailAddress[] SentToAddresses;

        public bool SentToMe;

        public bool SentToMeSpecified;

        public bool SentToOrCcMe;

        public bool SentToOrCcMeSpecified;

        public SensitivityChoicesType Sensitivity;

        public bool SensitivitySpecified;

        public RulePredicateDateRange WithinDateRange;

        public RulePredicateSizeRange WithinSizeRange;
    }

    /// <summary>
    /// Two DateTime bounds, each followed by a bool. Both DateTimes default to MinValue.
    /// </summary>
    internal class RulePredicateDateRange
    {
        public System.DateTime StartDateTime;

        public bool StartDateTimeSpecified;

        public System.DateTime EndDateTime;

        public bool EndDateTimeSpecified;
    }

    /// <summary>
    /// Two int bounds, each followed by a bool. Both ints default to 0.
    /// </summary>
    internal class RulePredicateSizeRange
    {
        public int MinimumSize;

        public bool MinimumSizeSpecified;

        public int MaximumSize;

        public bool MaximumSizeSpecified;
    }

    /// <summary>
    /// Action set. CopyToFolder and MoveToFolder are both TargetFolderId, and instances of the UserConfigurationName subclass may appear in their
    /// place.
    /// </summary>
    internal class RuleActions
    {
        public string[] AssignCategories;

        public TargetFolderId CopyToFolder;

        public bool Delete;

        public bool DeleteSpecified;

        public EwsEmailAddress[] ForwardAsAttachmentToRecipients;

        public EwsEmailAddress[] ForwardToRecipients;

        public ImportanceChoicesType MarkImportance;

        public bool MarkImportanceSpecified;

        public bool MarkAsRead;

        public bool MarkAsReadSpecified;

        public TargetFolderId MoveToFolder;

        public bool PermanentDelete;

        public bool PermanentDeleteSpecified;

        public EwsEmailAddress[] RedirectToRecipients;

        public EwsEmailAddress[] SendSMSAlertToRecipients;

        public ItemId ServerReplyWithMessage;

        public bool StopProcessingRules;

        public bool StopProcessingRulesSpecified;
    }

    internal class TargetFolderId
    {
        public BaseFolderId Item;
    }

    /// <summary>
    /// UserConfigurationName extends TargetFolderId with a string, so a TargetFolderId-typed field may hold either type.
    /// </summary>
    internal class UserConfigurationName : TargetFolderId
    {
        public string Name;
    }

    /// <summary>
    /// Conversation-style response. Properties and the nested MessageTrackingReport.Properties reuse TrackingProperty.
    /// </summary>
    internal class GetMessageTrackingReportResponse : ResponseMessage
    {
        public MessageTrackingReport MessageTrackingReport;

        public string[] Diagnostics;

        public ArrayOfTrackingProperties[] Errors;

        public TrackingProperty[] Properties;
    }

    internal class MessageTrackingReport
    {
        public EwsEmailAddress Sender;

        public EwsEmailAddress PurportedSender;

        public string Subject;

        public System.DateTime SubmitTime;

        public bool SubmitTimeSpecified;

        public EwsEmailAddress[] OriginalRecipients;

        public RecipientTrackingEvent[] RecipientTrackingEvents;

        public TrackingProperty[] Properties;
    }

    internal class RecipientTrackingEvent
    {
        public System.DateTime Date;

        public EwsEmailAddress Recipient;

        public string DeliveryStatus;

        public string EventDescription;

        public string[] EventData;

        public string Server;

        public string InternalId;

        public bool BccRecipient;

        public bool BccRecipientSpecified;

        public bool HiddenRecipient;

        public bool HiddenRecipientSpecified;

        public string UniquePathId;

        public string RootAddress;

        public TrackingProperty[] Properties;
    }

    internal class TrackingProperty
    {
        public string Name;

        public string Value;
    }

    /// <summary>
    /// A wrapper around a TrackingProperty array, used as an array element in GetMessageTrackingReportResponse and FindMessageTrackingReportResponse, so the data is nested
    /// two levels deep.
    /// </summary>
    internal class ArrayOfTrackingProperties
    {
        public TrackingProperty[] TrackingPropertyType;
    }

    internal class FindMessageTrackingReportResponse : ResponseMessage
    {
        public string[] Diagnostics;

        public MessageTrackingSearchResult[] MessageTrackingSearchResults;

        public string ExecutedSearchScope;

        public ArrayOfTrackingProperties[] Errors;

        public TrackingProperty[] Properties;
    }

    internal class MessageTrackingSearchResult
    {
        public string Subject;

        public EwsEmailAddress Sender;

        public EwsEmailAddress PurportedSender;

        public EwsEmailAddress[] Recipients;

        public System.DateTime SubmittedTime;

        public string MessageTrackingReportId;

        public string PreviousHopServer;

        public string FirstHopServer;

        public TrackingProperty[] Properties;
    }

    /// <summary>
    /// Configuration bundle. Every part is an independent reference and may be null.
    /// </summary>
    internal class ServiceConfigurationResponseMessage : ResponseMessage
    {
        public MailTipsConfiguration MailTipsConfiguration;

        public UnifiedMessagingConfiguration UnifiedMessagingConfiguration;

        public ProtectionRulesConfiguration ProtectionRulesConfiguration;

        public PolicyNudgeRulesConfiguration PolicyNudgeRulesConfiguration;
    }

    /// <summary>
    /// Empty base class. MailTipsConfiguration, ProtectionRulesConfiguration and UnifiedMessagingConfiguration derive from it, so a ServiceConfiguration reference is told apart by its
    /// runtime type.
    /// </summary>
    internal class ServiceConfiguration
    {
    }

    internal class MailTipsConfiguration : ServiceConfiguration
    {
        public bool MailTipsEnabled;

        public int MaxRecipientsPerGetMailTipsRequest;

        public int MaxMessageSize;

        public int LargeAudienceThreshold;

        public bool ShowExternalRecipientCount;

        public SmtpDomain[] InternalDomains;

        public bool PolicyTipsEnabled;

        public int LargeAudienceCap;
    }

    internal class SmtpDomain
    {
        public string Name;

        public bool IncludeSubdomains;

        public bool IncludeSubdomainsSpecified;
    }

    internal class ProtectionRulesConfiguration : ServiceConfiguration
    {
        public ProtectionRule[] Rules;

        public SmtpDomain[] InternalDomains;

        public int RefreshInterval;
    }

    internal class ProtectionRule
    {
        public ProtectionRuleCondition Condition;

        public ProtectionRuleAction Action;

        public string Name;

        public bool UserOverridable;

        public int Priority;
    }

    /// <summary>
    /// Item is typed object. ItemElementName gives the enum tag that goes with it, so Item has to be cast according to
    /// ItemElementName.
    /// </summary>
    internal class ProtectionRuleCondition
    {
        public object Item;

        public ItemChoiceType ItemElementName;
    }

    /// <summary>
    /// Parallel-looking arrays of values and tags. Lengths are not checked here.
    /// </summary>
    internal class ProtectionRuleAnd
    {
        public object[] Items;

        public ItemsChoiceType3[] ItemsElementName;
    }

    internal class ProtectionRuleRecipientIs
    {
        public string[] Value;
    }

    internal class ProtectionRuleSenderDepartments
    {
        public string[] Value;
    }

    internal class ProtectionRuleAction
    {
        public ProtectionRuleArgument[] Argument;

        public ProtectionRuleActionKindType Name;
    }

    internal class ProtectionRuleArgument
    {
        public string Value;
    }

    internal class UnifiedMessagingConfiguration : ServiceConfiguration
    {
        public bool UmEnabled;

        public string PlayOnPhoneDialString;

        public bool PlayOnPhoneEnabled;
    }

    /// <summary>
    /// Holds raw XML elements without any typed mapping.
    /// </summary>
    internal class PolicyNudgeRulesConfiguration
    {
        public System.Xml.XmlElement[] Any;
    }

    internal class GetServiceConfigurationResponse : ResponseMessage
    {
        public ServiceConfigurationResponseMessage[] ResponseMessages;
    }

    internal class PerformReminderActionResponse : ResponseMessage
    {
        public ItemId[] UpdatedItemIds;
    }

    internal class GetRemindersResponse : ResponseMessage
    {
        public Reminder[] Reminders;
    }

    internal class Reminder
    {
        public string Subject;

        public string Location;

        public System.DateTime ReminderTime;

        public System.DateTime StartDate;

        public System.DateTime EndDate;

        public ItemId ItemId;

        public ItemId RecurringMasterItemId;

        public ReminderGroupType ReminderGroup;

        public bool ReminderGroupSpecified;

        public string UID;
    }

    internal class GetRoomsResponse : ResponseMessage
    {
        public Room[] Rooms;
    }

    /// <summary>
    /// Room derives from NRY and adds no fields, so the two types carry the same data.
    /// </summary>
    internal class NRY
    {
        public EwsEmailAddress Id;
    }

    internal class Room : NRY
    {
    }

    internal class GetRoomListsResponse : ResponseMessage
    {
        public EwsEmailAddress[] RoomLists;
    }

    /// <summary>
    /// UnpinTeamMailboxResponse, SetTeamMailboxResponse and RefreshSharingFolderResponse add nothing to ResponseMessage; only the type itself distinguishes them.
    /// </summary>
    internal class UnpinTeamMailboxResponse : ResponseMessage
    {
    }

    internal class SetTeamMailboxResponse : ResponseMessage
    {
    }

    internal class GetUserConfigurationResponseMessage : ResponseMessage
    {
        public UserConfiguration UserConfiguration;
    }

    /// <summary>
    /// Two byte arrays (XmlData and BinaryData) are carried as-is; they are null when unset.
    /// </summary>
    internal class UserConfiguration
    {
        public UserConfigurationName UserConfigurationName;

        public ItemId ItemId;

        public UserConfigurationDictionaryEntry[] Dictionary;

        public byte[] XmlData;

        public byte[] BinaryData;
    }

    /// <summary>
    /// Key/value pair where both sides use the same UserConfigurationDictionaryObject shape.
    /// </summary>
    internal class UserConfigurationDictionaryEntry
    {
        public UserConfigurationDictionaryObject DictionaryKey;

        public UserConfigurationDictionaryObject DictionaryValue;
    }

    internal class UserConfigurationDictionaryObject
    {
        public UserConfigurationDictionaryObjectTypesType Type;

        public string[] Value;
    }

    internal class GetSharingFolderResponse : ResponseMessage
    {
        public FolderId SharingFolderId;
    }

    internal class RefreshSharingFolderResponse : ResponseMessage
    {
    }

    internal class GetSharingMetadataResponse : ResponseMessage
    {
        public EncryptedSharedFolderData[] EncryptedSharedFolderDataCollection;

        public InvalidRecipient[] InvalidRecipients;
    }

    internal class EncryptedSharedFolderData
    {
        public System.Xml.XmlElement D;

        public System.Xml.XmlElement C;
    }

    internal class InvalidRecipient
    {
        public string SmtpAddress;

        public InvalidRecipientResponseCodeType ResponseCode;

        public string MessageText;
    }

    /// <summary>
    /// Abstract base for the delegate responses. UpdateDelegateResponse, RemoveDelegateResponse, AddDelegateResponse and GetDelegateResponse derive from it, and only GetDelegateResponse
    /// adds fields.
    /// </summary>
    internal abstract class BaseDelegateResponseMessage : ResponseMessage
    {
        public DelegateUserResponseMessage[] ResponseMessages;
    }

    /// <summary>
    /// DelegateUserResponseMessage is itself a ResponseMessage and is also stored as an element of BaseDelegateResponseMessage.SW.
    /// </summary>
    internal class DelegateUserResponseMessage : ResponseMessage
    {
        public DelegateUser DelegateUser;
    }

    internal class DelegateUser
    {
        public UserId UserId;

        public DelegatePermissions DelegatePermissions;

        public bool ReceiveCopiesOfMeetingMessages;

        public bool ReceiveCopiesOfMeetingMessagesSpecified;

        public bool ViewPrivateItems;

        public bool ViewPrivateItemsSpecified;
    }

    internal class UserId
    {
        public string SID;

        public string PrimarySmtpAddress;

        public string DisplayName;

        public DistinguishedUserType DistinguishedUser;

        public bool DistinguishedUserSpecified;

        public string ExternalUserIdentity;
    }

    /// <summary>
    /// Six permission levels, each followed by a bool. Every enum starts at its zero value.
    /// </summary>
    internal class DelegatePermissions
    {
        public DelegateFolderPermissionLevelType CalendarFolderPermissionLevel;

        public bool CalendarFolderPermissionLevelSpecified;

        public DelegateFolderPermissionLevelType TasksFolderPermissionLevel;

        public bool TasksFolderPermissionLevelSpecified;

        public DelegateFolderPermissionLevelType InboxFolderPermissionLevel;

        public bool InboxFolderPermissionLevelSpecified;

        public DelegateFolderPermissionLevelType ContactsFolderPermissionLevel;

        public bool ContactsFolderPermissionLevelSpecified;

        public DelegateFolderPermissionLevelType NotesFolderPermissionLevel;

        public bool NotesFolderPermissionLevelSpecified;

        public DelegateFolderPermissionLevelType JournalFolderPermissionLevel;

        public bool JournalFolderPermissionLevelSpecified;
    }

    internal class UpdateDelegateResponse : BaseDelegateResponseMessage
    {
    }

    internal class RemoveDelegateResponse : BaseDelegateResponseMessage
    {
    }

    internal class AddDelegateResponse : BaseDelegateResponseMessage
    {
    }

    internal class GetDelegateResponse : BaseDelegateResponseMessage
    {
        public DeliverMeetingRequestsType DeliverMeetingRequests;

        public bool DeliverMeetingRequestsSpecified;
    }

    internal class ConvertIdResponseMessage : ResponseMessage
    {
        public AlternateIdBase AlternateId;
    }

    /// <summary>
    /// Abstract id base. AlternatePublicFolderId, AlternatePublicFolderItemId (which derives from AlternatePublicFolderId) and AlternateId are the concrete forms, so a
    /// type check for AlternatePublicFolderId also matches AlternatePublicFolderItemId.
    /// </summary>
    internal abstract class AlternateIdBase
    {
        public IdFormatType Format;
    }

    internal class AlternatePublicFolderId : AlternateIdBase
    {
        public string FolderId;
    }

    internal class AlternatePublicFolderItemId : AlternatePublicFolderId
    {
        public string ItemId;
    }

    internal class AlternateId : AlternateIdBase
    {
        public string Id;

        public string Mailbox;

        public bool IsArchive;

        public bool IsArchiveSpecified;
    }

    internal class SyncFolderItemsResponseMessage : ResponseMessage
    {
        public string SyncState;

        public bool IncludesLastItemInRange;

        public bool IncludesLastItemInRangeSpecified;

        public SyncFolderItemsChanges Changes;
    }

    /// <summary>
    /// SyncFolderItemsChanges, SyncFolderHierarchyChanges and ArrayOfResponseMessages all pair a value array with a tag array in the same way.
    /// </summary>
    internal class SyncFolderItemsChanges
    {
        public object[] Items;

        public ItemsChoiceType2[] ItemsElementName;
    }

    internal class SyncFolderItemsCreateOrUpdate
    {
        public Item Item;
    }

    internal class SyncFolderItemsDelete
    {
        public ItemId ItemId;
    }

    internal class SyncFolderItemsReadFlag
    {
        public ItemId ItemId;

        public bool IsRead;
    }

    internal class SyncFolderHierarchyResponseMessage : ResponseMessage
    {
        public string SyncState;

        public bool IncludesLastFolderInRange;

        public bool IncludesLastFolderInRangeSpecified;

        public SyncFolderHierarchyChanges Changes;
    }

    internal class SyncFolderHierarchyChanges
    {
        public object[] Items;

        public ItemsChoiceType1[] ItemsElementName;
    }

    internal class SyncFolderHierarchyCreateOrUpdate
    {
        public BaseFolder Item;
    }

    /// <summary>
    /// Abstract folder base. CalendarFolder, ContactsFolder and Folder specialise it, and TasksFolder and SearchFolder derive in turn from
    /// Folder.
    /// </summary>
    internal abstract class BaseFolder
    {
        public FolderId FolderId;

        public FolderId ParentFolderId;

        public string FolderClass;

        public string DisplayName;

        public int TotalCount;

        public bool TotalCountSpecified;

        public int ChildFolderCount;

        public bool ChildFolderCountSpecified;

        public ExtendedProperty[] ExtendedProperty;

        public ManagedFolderInformation ManagedFolderInformation;

        public EffectiveRights EffectiveRights;

        public DistinguishedFolderIdNameType DistinguishedFolderId;

        public bool DistinguishedFolderIdSpecified;

        public RetentionTag PolicyTag;

        public RetentionTag ArchiveTag;
    }

    internal class CalendarFolder : BaseFolder
    {
        public CalendarPermissionReadAccessType SharingEffectiveRights;

        public bool SharingEffectiveRightsSpecified;

        public CalendarPermissionSet PermissionSet;
    }

    internal class CalendarPermissionSet
    {
        public CalendarPermission[] CalendarPermissions;

        public string[] UnknownEntries;
    }

    /// <summary>
    /// Abstract permission base. CalendarPermission adds calendar-specific levels and Permission adds general ones.
    /// </summary>
    internal abstract class BasePermission
    {
        public UserId UserId;

        public bool CanCreateItems;

        public bool CanCreateItemsSpecified;

        public bool CanCreateSubFolders;

        public bool CanCreateSubFoldersSpecified;

        public bool IsFolderOwner;

        public bool IsFolderOwnerSpecified;

        public bool IsFolderVisible;

        public bool IsFolderVisibleSpecified;

        public bool IsFolderContact;

        public bool IsFolderContactSpecified;

        public PermissionActionType EditItems;

        public bool EditItemsSpecified;

        public PermissionActionType DeleteItems;

        public bool DeleteItemsSpecified;
    }

    internal class CalendarPermission : BasePermission
    {
        public CalendarPermissionReadAccessType ReadItems;

        public bool ReadItemsSpecified;

        public CalendarPermissionLevelType CalendarPermissionLevel;
    }

    internal class Permission : BasePermission
    {
        public PermissionReadAccessType ReadItems;

        public bool ReadItemsSpecified;

        public PermissionLevelType PermissionLevel;
    }

    internal class ManagedFolderInformation
    {
        public bool CanDelete;

        public bool CanDeleteSpecified;

        public bool CanRenameOrMove;

        public bool CanRenameOrMoveSpecified;

        public bool MustDisplayComment;

        public bool MustDisplayCommentSpecified;

        public bool HasQuota;

        public bool HasQuotaSpecified;

        public bool IsManagedFoldersRoot;

        public bool IsManagedFoldersRootSpecified;

        public string ManagedFolderId;

        public string Comment;

        public int StorageQuota;

        public bool StorageQuotaSpecified;

        public int FolderSize;

        public bool FolderSizeSpecified;

        public string HomePage;
    }

    internal class ContactsFolder : BaseFolder
    {
        public PermissionReadAccessType SharingEffectiveRights;

        public bool SharingEffectiveRightsSpecified;

        public PermissionSet PermissionSet;
    }

    internal class PermissionSet
    {
        public Permission[] Permissions;

        public string[] UnknownEntries;
    }

    internal class Folder : BaseFolder
    {
        public PermissionSet PermissionSet;

        public int UnreadCount;

        public bool UnreadCountSpecified;
    }

    internal class TasksFolder : Folder
    {
    }

    /// <summary>
    /// SearchFolder adds search parameters (SearchParameters) on top of Folder.
    /// </summary>
    internal class SearchFolder : Folder
    {
        public SearchParameters SearchParameters;
    }

    internal class SearchParameters
    {
        public Restriction Restriction;

        public BaseFolderId[] BaseFolderIds;

        public SearchFolderTraversalType Traversal;

        public bool TraversalSpecified;
    }

    internal class Restriction
    {
        public SearchExpression Item;
    }

    /// <summary>
    /// Abstract restriction node. MultipleOperandExpression holds child nodes and ObjectNot holds one child, so a tree can nest
    /// to any depth; code walking it must recurse and handle null children.
    /// </summary>
    internal abstract class SearchExpression
    {
    }

    /// <summary>
    /// Abstract node with a child array. And and Or both derive from it without adding fields, so
    /// the type alone tells them apart.
    /// </summary>
    internal abstract class MultipleOperandExpression : SearchExpression
    {
        public SearchExpression[] Items;
    }

    internal class And : MultipleOperandExpression
    {
    }

    internal class ContainsExpression : SearchExpression
    {
        public BasePathToElement Field;

        public ConstantValue Constant;

        public ContainmentModeType ContainmentMode;

        public bool ContainmentModeSpecified;

        public ContainmentComparisonType ContainmentComparison;

        public bool ContainmentComparisonSpecified;
    }

    internal class ConstantValue
    {
        public string Value;
    }

    internal class ObjectNot : SearchExpression
    {
        public SearchExpression Inner;
    }

    internal class Excludes : SearchExpression
    {
        public BasePathToElement Item;

        public ExcludesValue Bitmask;
    }

    internal class ExcludesValue
    {
        public string Value;
    }

    internal class Exists : SearchExpression
    {
        public BasePathToElement Item;
    }

    /// <summary>
    /// Abstract comparison node with a BasePathToElement and a FieldURIOrConstant operand. Its five empty subclasses differ
    /// only by type.
    /// </summary>
    internal abstract class TwoOperandExpression : SearchExpression
    {
        public BasePathToElement Item;

        public FieldURIOrConstant FieldURIOrConstant;
    }

    internal class IsEqualTo : TwoOperandExpression
    {
    }

    /// <summary>
    /// Item is an untyped object.
    /// </summary>
    internal class FieldURIOrConstant
    {
        public object Item;

        /// <summary>The constant this operand holds (null when it holds a field path).</summary>
        public ConstantValue Constant
        {
            get { return Item as ConstantValue; }
            set { Item = value; }
        }
    }

    internal class IsLessThanOrEqualTo : TwoOperandExpression
    {
    }

    internal class IsLessThan : TwoOperandExpression
    {
    }

    internal class IsGreaterThanOrEqualTo : TwoOperandExpression
    {
    }

    internal class IsGreaterThan : TwoOperandExpression
    {
    }

    internal class IsNotEqualTo : TwoOperandExpression
    {
    }

    internal class Or : MultipleOperandExpression
    {
    }

    internal class SyncFolderHierarchyDelete
    {
        public FolderId FolderId;
    }

    internal class SendNotificationResponseMessage : ResponseMessage
    {
        public Notification Notification;
    }

    internal class Notification
    {
        public string SubscriptionId;

        public string PreviousWatermark;

        public bool MoreEvents;

        public bool MoreEventsSpecified;

        public BaseNotificationEvent[] Items;

        public ItemsChoiceType[] ItemsElementName;
    }

    /// <summary>
    /// Base for BaseObjectChangedEvent. MovedCopiedEvent and ModifiedEvent extend BaseObjectChangedEvent, so a BaseNotificationEvent element may be any of the four types.
    /// </summary>
    internal class BaseNotificationEvent
    {
        public string Watermark;
    }

    internal class BaseObjectChangedEvent : BaseNotificationEvent
    {
        public System.DateTime TimeStamp;

        public object Item;

        public FolderId ParentFolderId;
    }

    internal class MovedCopiedEvent : BaseObjectChangedEvent
    {
        public object OldItem;

        public FolderId OldParentFolderId;
    }

    internal class ModifiedEvent : BaseObjectChangedEvent
    {
        public int UnreadCount;

        public bool UnreadCountSpecified;
    }

    internal class GetStreamingEventsResponseMessage : ResponseMessage
    {
        public Notification[] Notifications;

        public string[] ErrorSubscriptionIds;

        public ConnectionStatusType ConnectionStatus;

        public bool ConnectionStatusSpecified;
    }

    internal class GetEventsResponseMessage : ResponseMessage
    {
        public Notification Notification;
    }

    internal class SubscribeResponseMessage : ResponseMessage
    {
        public string SubscriptionId;

        public string Watermark;
    }

    internal class GetServerTimeZonesResponseMessage : ResponseMessage
    {
        public ArrayOfTimeZoneDefinitions TimeZoneDefinitions;
    }

    internal class ArrayOfTimeZoneDefinitions
    {
        public TimeZoneDefinition[] TimeZoneDefinition;
    }

    /// <summary>
    /// Paging-style response. Each int is followed by a bool, and the ints default to 0.
    /// </summary>
    internal class ExpandDLResponseMessage : ResponseMessage
    {
        public DLExpansion DLExpansion;

        public int IndexedPagingOffset;

        public bool IndexedPagingOffsetSpecified;

        public int NumeratorOffset;

        public bool NumeratorOffsetSpecified;

        public int AbsoluteDenominator;

        public bool AbsoluteDenominatorSpecified;

        public bool IncludesLastItemInRange;

        public bool IncludesLastItemInRangeSpecified;

        public int TotalItemsInView;

        public bool TotalItemsInViewSpecified;
    }

    internal class DLExpansion
    {
        public EwsEmailAddress[] Mailbox;

        public int IndexedPagingOffset;

        public bool IndexedPagingOffsetSpecified;

        public int NumeratorOffset;

        public bool NumeratorOffsetSpecified;

        public int AbsoluteDenominator;

        public bool AbsoluteDenominatorSpecified;

        public bool IncludesLastItemInRange;

        public bool IncludesLastItemInRangeSpecified;

        public int TotalItemsInView;

        public bool TotalItemsInViewSpecified;
    }

    internal class GetUMPromptResponseMessage : ResponseMessage
    {
        public byte[] AudioData;
    }

    internal class GetUMPromptNamesResponseMessage : ResponseMessage
    {
        public string[] PromptNames;
    }

    internal class CreateUMPromptResponseMessage : ResponseMessage
    {
    }

    internal class DeleteUMPromptsResponseMessage : ResponseMessage
    {
    }

    internal class DisconnectPhoneCallResponse : ResponseMessage
    {
    }

    internal class GetPhoneCallInformationResponse : ResponseMessage
    {
        public PhoneCallInformation PhoneCallInformation;
    }

    /// <summary>
    /// Call state record. SIPResponseCode is an int that defaults to 0.
    /// </summary>
    internal class PhoneCallInformation
    {
        public PhoneCallStateType PhoneCallState;

        public ConnectionFailureCauseType ConnectionFailureCause;

        public string SIPResponseText;

        public int SIPResponseCode;

        public bool SIPResponseCodeSpecified;
    }

    internal class PlayOnPhoneResponse : ResponseMessage
    {
        public PhoneCallId PhoneCallId;
    }

    internal class PhoneCallId
    {
        public string Id;
    }

    internal class MailTipsResponseMessage : ResponseMessage
    {
        public MailTips MailTips;
    }

    /// <summary>
    /// Tip record. Its ints default to 0 and its bools to false; OutOfOffice nests a ReplyBody and a Duration.
    /// </summary>
    internal class MailTips
    {
        public EwsEmailAddress RecipientAddress;

        public MailTipTypes PendingMailTips;

        public OutOfOfficeMailTip OutOfOffice;

        public bool MailboxFull;

        public bool MailboxFullSpecified;

        public string CustomMailTip;

        public int TotalMemberCount;

        public bool TotalMemberCountSpecified;

        public int ExternalMemberCount;

        public bool ExternalMemberCountSpecified;

        public int MaxMessageSize;

        public bool MaxMessageSizeSpecified;

        public bool DeliveryRestricted;

        public bool DeliveryRestrictedSpecified;

        public bool IsModerated;

        public bool IsModeratedSpecified;

        public bool InvalidRecipient;

        public bool InvalidRecipientSpecified;

        public int Scope;

        public bool ScopeSpecified;
    }

    internal class OutOfOfficeMailTip
    {
        public ReplyBody ReplyBody;

        public Duration Duration;
    }

    internal class ReplyBody
    {
        public string Message;

        public string Lang;
    }

    /// <summary>
    /// Two DateTime values (StartTime and EndTime), shared with UserOofSettings.Duration; unset values read as MinValue.
    /// </summary>
    internal class Duration
    {
        public System.DateTime StartTime;

        public System.DateTime EndTime;
    }

    internal class GetMailTipsResponse : ResponseMessage
    {
        public MailTipsResponseMessage[] ResponseMessages;
    }

    internal class GetPasswordExpirationDateResponse : ResponseMessage
    {
        public System.DateTime PasswordExpirationDate;
    }

    internal class ResolveNamesResponseMessage : ResponseMessage
    {
        public ResolutionSet ResolutionSet;
    }

    internal class ResolutionSet
    {
        public Resolution[] Resolution;

        public int IndexedPagingOffset;

        public bool IndexedPagingOffsetSpecified;

        public int NumeratorOffset;

        public bool NumeratorOffsetSpecified;

        public int AbsoluteDenominator;

        public bool AbsoluteDenominatorSpecified;

        public bool IncludesLastItemInRange;

        public bool IncludesLastItemInRangeSpecified;

        public int TotalItemsInView;

        public bool TotalItemsInViewSpecified;
    }

    internal class Resolution
    {
        public EwsEmailAddress Mailbox;

        public Contact Contact;
    }

    internal class GetClientAccessTokenResponseMessage : ResponseMessage
    {
        public ClientAccessToken Token;
    }

    internal class ClientAccessToken
    {
        public string Id;

        public ClientAccessTokenTypeType TokenType;

        public string TokenValue;

        public string TTL;
    }

    internal class FindItemResponseMessage : ResponseMessage
    {
        public FindItemParent RootFolder;

        public HighlightTerm[] HighlightTerms;
    }

    /// <summary>
    /// Item is an untyped object, followed by the same int/bool counters as ResolutionSet and FindFolderParent.
    /// </summary>
    internal class FindItemParent
    {
        public object Item;

        public int IndexedPagingOffset;

        public bool IndexedPagingOffsetSpecified;

        public int NumeratorOffset;

        public bool NumeratorOffsetSpecified;

        public int AbsoluteDenominator;

        public bool AbsoluteDenominatorSpecified;

        public bool IncludesLastItemInRange;

        public bool IncludesLastItemInRangeSpecified;

        public int TotalItemsInView;

        public bool TotalItemsInViewSpecified;
    }

    internal class ArrayOfGroupedItems
    {
        public GroupedItems[] GroupedItems;
    }

    internal class GroupedItems
    {
        public string GroupIndex;

        public ArrayOfRealItems Items;
    }

    internal class ArrayOfRealItems
    {
        public Item[] Items;
    }

    internal class HighlightTerm
    {
        public string Scope;

        public string Value;
    }

    internal class HGY : ResponseMessage
    {
        public FederatedDirectoryGroup[] Groups;

        public string PhotoUrl;
    }

    internal class FederatedDirectoryGroup
    {
        public string Alias;

        public string CalendarUrl;

        public string DisplayName;

        public string ExternalDirectoryObjectId;

        public FederatedDirectoryGroupTypeType GroupType;

        public bool GroupTypeSpecified;

        public string InboxUrl;

        public bool IsMember;

        public bool IsMemberSpecified;

        public bool IsPinned;

        public bool IsPinnedSpecified;

        public System.DateTime JoinDate;

        public bool JoinDateSpecified;

        public string LegacyDn;

        public string PeopleUrl;

        public string PhotoUrl;

        public string SmtpAddress;
    }

    internal class GetPersonaResponse : ResponseMessage
    {
        public Persona Persona;
    }

    internal class FindPeopleResponse : ResponseMessage
    {
        public Persona[] People;

        public int TotalNumberOfPeopleInView;

        public bool TotalNumberOfPeopleInViewSpecified;

        public int FirstMatchingRowIndex;

        public bool FirstMatchingRowIndexSpecified;

        public int FirstLoadedRowIndex;

        public bool FirstLoadedRowIndexSpecified;
    }

    internal class FindConversationResponse : ResponseMessage
    {
        public ConversationSummary[] Conversations;

        public HighlightTerm[] HighlightTerms;

        public int TotalConversationsInView;

        public bool TotalConversationsInViewSpecified;

        public int IndexedOffset;

        public bool IndexedOffsetSpecified;
    }

    /// <summary>
    /// Large item-summary record. Enum fields start at their zero values and arrays stay null when
    /// absent.
    /// </summary>
    internal class ConversationSummary
    {
        public ItemId ConversationId;

        public string ConversationTopic;

        public string[] UniqueRecipients;

        public string[] GlobalUniqueRecipients;

        public string[] UniqueUnreadSenders;

        public string[] GlobalUniqueUnreadSenders;

        public string[] UniqueSenders;

        public string[] GlobalUniqueSenders;

        public System.DateTime LastDeliveryTime;

        public bool LastDeliveryTimeSpecified;

        public System.DateTime GlobalLastDeliveryTime;

        public bool GlobalLastDeliveryTimeSpecified;

        public string[] Categories;

        public string[] GlobalCategories;

        public FlagStatusType FlagStatus;

        public bool FlagStatusSpecified;

        public FlagStatusType GlobalFlagStatus;

        public bool GlobalFlagStatusSpecified;

        public bool HasAttachments;

        public bool HasAttachmentsSpecified;

        public bool GlobalHasAttachments;

        public bool GlobalHasAttachmentsSpecified;

        public int MessageCount;

        public bool MessageCountSpecified;

        public int GlobalMessageCount;

        public bool GlobalMessageCountSpecified;

        public int UnreadCount;

        public bool UnreadCountSpecified;

        public int GlobalUnreadCount;

        public bool GlobalUnreadCountSpecified;

        public int Size;

        public bool SizeSpecified;

        public int GlobalSize;

        public bool GlobalSizeSpecified;

        public string[] ItemClasses;

        public string[] GlobalItemClasses;

        public ImportanceChoicesType Importance;

        public bool ImportanceSpecified;

        public ImportanceChoicesType GlobalImportance;

        public bool GlobalImportanceSpecified;

        public BaseItemId[] ItemIds;

        public BaseItemId[] GlobalItemIds;

        public System.DateTime LastModifiedTime;

        public bool LastModifiedTimeSpecified;

        public byte[] InstanceKey;

        public string Preview;

        public PredictedMessageActionType NextPredictedAction;

        public bool NextPredictedActionSpecified;

        public PredictedMessageActionType GroupingAction;

        public bool GroupingActionSpecified;

        public MailboxSearchLocationType MailboxScope;

        public bool MailboxScopeSpecified;

        public IconIndexType IconIndex;

        public bool IconIndexSpecified;

        public IconIndexType GlobalIconIndex;

        public bool GlobalIconIndexSpecified;

        public BaseItemId[] DraftItemIds;

        public bool HasIrm;

        public bool HasIrmSpecified;

        public bool GlobalHasIrm;

        public bool GlobalHasIrmSpecified;
    }

    internal class DeleteAttachmentResponseMessage : ResponseMessage
    {
        public WMW RootItemId;
    }

    internal class AttachmentInfoResponseMessage : ResponseMessage
    {
        public EwsAttachment[] Attachments;
    }

    internal class ItemInfoResponseMessage : ResponseMessage
    {
        public ArrayOfRealItems Items;
    }

    /// <summary>
    /// UpdateItemInRecoverableItemsResponseMessage and UpdateItemResponseMessage both extend ItemInfoResponseMessage and add a ConflictResults, and UpdateItemInRecoverableItemsResponseMessage also adds an EwsAttachment array.
    /// </summary>
    internal class UpdateItemInRecoverableItemsResponseMessage : ItemInfoResponseMessage
    {
        public EwsAttachment[] Attachments;

        public ConflictResults ConflictResults;
    }

    internal class ConflictResults
    {
        public int Count;
    }

    internal class UpdateItemResponseMessage : ItemInfoResponseMessage
    {
        public ConflictResults ConflictResults;
    }

    internal class FindFolderResponseMessage : ResponseMessage
    {
        public FindFolderParent RootFolder;
    }

    internal class FindFolderParent
    {
        public BaseFolder[] Folders;

        public int IndexedPagingOffset;

        public bool IndexedPagingOffsetSpecified;

        public int NumeratorOffset;

        public bool NumeratorOffsetSpecified;

        public int AbsoluteDenominator;

        public bool AbsoluteDenominatorSpecified;

        public bool IncludesLastItemInRange;

        public bool IncludesLastItemInRangeSpecified;

        public int TotalItemsInView;

        public bool TotalItemsInViewSpecified;
    }

    internal class FolderInfoResponseMessage : ResponseMessage
    {
        public BaseFolder[] Folders;
    }

    internal class ExportItemsResponseMessage : ResponseMessage
    {
        public ItemId ItemId;

        public byte[] Data;
    }

    internal class UploadItemsResponseMessage : ResponseMessage
    {
        public ItemId ItemId;
    }

    /// <summary>
    /// Availability record. Its ResponseMessage field is a ResponseMessage nested inside a non-ResponseMessage type.
    /// </summary>
    internal class GetUserOofSettingsResponse
    {
        public ResponseMessage ResponseMessage;

        public UserOofSettings OofSettings;

        public ExternalAudience AllowExternalOof;

        public bool AllowExternalOofSpecified;
    }

    internal class UserOofSettings
    {
        public OofState OofState;

        public ExternalAudience ExternalAudience;

        public Duration Duration;

        public ReplyBody InternalReply;

        public ReplyBody ExternalReply;
    }

    /// <summary>
    /// Abstract base for the suggestion detail entries stored in Suggestion.A. Only GroupAttendeeConflictData and IndividualAttendeeConflictData add
    /// fields.
    /// </summary>
    internal abstract class AttendeeConflictData
    {
    }

    internal class GroupAttendeeConflictData : AttendeeConflictData
    {
        public int NumberOfMembers;

        public int NumberOfMembersAvailable;

        public int NumberOfMembersWithConflict;

        public int NumberOfMembersWithNoData;
    }

    internal class IndividualAttendeeConflictData : AttendeeConflictData
    {
        public LegacyFreeBusyType BusyType;
    }

    internal class TooBigGroupAttendeeConflictData : AttendeeConflictData
    {
    }

    internal class UnknownAttendeeConflictData : AttendeeConflictData
    {
    }

    internal class Suggestion
    {
        public System.DateTime MeetingTime;

        public bool IsWorkTime;

        public SuggestionQuality SuggestionQuality;

        public AttendeeConflictData[] AttendeeConflictDataArray;
    }

    internal class SuggestionDayResult
    {
        public System.DateTime Date;

        public SuggestionQuality DayQuality;

        public Suggestion[] SuggestionArray;
    }

    internal class SuggestionsResponse
    {
        public ResponseMessage ResponseMessage;

        public SuggestionDayResult[] SuggestionDayResultArray;
    }

    internal class WorkingPeriod
    {
        public string DayOfWeek;

        public int StartTimeInMinutes;

        public int EndTimeInMinutes;
    }

    internal class WorkingHours
    {
        public SerializableTimeZone TimeZone;

        public WorkingPeriod[] WorkingPeriodArray;
    }

    internal class SerializableTimeZone
    {
        public int Bias;

        public SerializableTimeZoneTime StandardTime;

        public SerializableTimeZoneTime DaylightTime;
    }

    /// <summary>
    /// DayOrder and Month are shorts, so they cover a narrower range than the surrounding int fields.
    /// </summary>
    internal class SerializableTimeZoneTime
    {
        public int Bias;

        public string Time;

        public short DayOrder;

        public short Month;

        public string DayOfWeek;

        public string Year;
    }

    internal class CalendarEventDetails
    {
        public string ID;

        public string Subject;

        public string Location;

        public bool IsMeeting;

        public bool IsRecurring;

        public bool IsException;

        public bool IsReminderSet;

        public bool IsPrivate;
    }

    internal class CalendarEvent
    {
        public System.DateTime StartTime;

        public System.DateTime EndTime;

        public LegacyFreeBusyType BusyType;

        public CalendarEventDetails CalendarEventDetails;
    }

    internal class FreeBusyView
    {
        public FreeBusyViewType FreeBusyViewType;

        public string MergedFreeBusy;

        public CalendarEvent[] CalendarEventArray;

        public WorkingHours WorkingHours;
    }

    internal class FreeBusyResponse
    {
        public ResponseMessage ResponseMessage;

        public FreeBusyView FreeBusyView;
    }

    internal class GetUserAvailabilityResponse
    {
        public FreeBusyResponse[] FreeBusyResponseArray;

        public SuggestionsResponse SuggestionsResponse;
    }

    internal class IdentityDetails
    {
        public string ExternalDirectoryObjectId;
    }

    /// <summary>
    /// Value array typed ResponseMessage, paired with a tag array (ItemsElementName).
    /// </summary>
    internal class ArrayOfResponseMessages
    {
        public ResponseMessage[] Items;

        public ItemsChoiceType4[] ItemsElementName;
    }

    /// <summary>
    /// Base for the many empty subclasses below. They carry only ArrayOfResponseMessages, so the concrete type is the
    /// only thing that distinguishes them; SEY alone adds two IdentityDetails arrays.
    /// </summary>
    internal class BaseResponseMessage
    {
        public ArrayOfResponseMessages ResponseMessages;
    }

    internal class TNY : BaseResponseMessage
    {
    }

    internal class MarkAsJunkResponse : BaseResponseMessage
    {
    }

    internal class RNY : BaseResponseMessage
    {
    }

    internal class GetConversationItemsResponse : BaseResponseMessage
    {
    }

    internal class MarkAllItemsAsReadResponse : BaseResponseMessage
    {
    }

    internal class SearchMailboxesResponse : BaseResponseMessage
    {
    }

    internal class GNY : BaseResponseMessage
    {
    }

    internal class UpdateUserConfigurationResponse : BaseResponseMessage
    {
    }

    internal class GetUserConfigurationResponse : BaseResponseMessage
    {
    }

    internal class DeleteUserConfigurationResponse : BaseResponseMessage
    {
    }

    internal class CreateUserConfigurationResponse : BaseResponseMessage
    {
    }

    internal class ConvertIdResponse : BaseResponseMessage
    {
    }

    internal class SyncFolderItemsResponse : BaseResponseMessage
    {
    }

    internal class SyncFolderHierarchyResponse : BaseResponseMessage
    {
    }

    internal class PNY : BaseResponseMessage
    {
    }

    internal class GetStreamingEventsResponse : BaseResponseMessage
    {
    }

    internal class GetEventsResponse : BaseResponseMessage
    {
    }

    internal class UnsubscribeResponse : BaseResponseMessage
    {
    }

    internal class SubscribeResponse : BaseResponseMessage
    {
    }

    internal class CreateManagedFolderResponse : BaseResponseMessage
    {
    }

    internal class GetServerTimeZonesResponse : BaseResponseMessage
    {
    }

    internal class ExpandDLResponse : BaseResponseMessage
    {
    }

    internal class ResolveNamesResponse : BaseResponseMessage
    {
    }

    internal class GetClientAccessTokenResponse : BaseResponseMessage
    {
    }

    internal class ArchiveItemResponse : BaseResponseMessage
    {
    }

    internal class FindItemResponse : BaseResponseMessage
    {
    }

    internal class DeleteItemResponse : BaseResponseMessage
    {
    }

    internal class CopyItemResponse : BaseResponseMessage
    {
    }

    internal class MoveItemResponse : BaseResponseMessage
    {
    }

    internal class GetItemResponse : BaseResponseMessage
    {
    }

    internal class UpdateItemInRecoverableItemsResponse : BaseResponseMessage
    {
    }

    internal class UpdateItemResponse : BaseResponseMessage
    {
    }

    internal class CreateItemResponse : BaseResponseMessage
    {
    }

    internal class GetAttachmentResponse : BaseResponseMessage
    {
    }

    internal class DeleteAttachmentResponse : BaseResponseMessage
    {
    }

    internal class CreateAttachmentResponse : BaseResponseMessage
    {
    }

    internal class SEY : BaseResponseMessage
    {
        public IdentityDetails[] Members;

        public IdentityDetails[] Owners;
    }

    internal class VEY : BaseResponseMessage
    {
    }

    internal class ApplyConversationActionResponse : BaseResponseMessage
    {
    }

    internal class SendItemResponse : BaseResponseMessage
    {
    }

    internal class CreateFolderPathResponse : BaseResponseMessage
    {
    }

    internal class CopyFolderResponse : BaseResponseMessage
    {
    }

    internal class MoveFolderResponse : BaseResponseMessage
    {
    }

    internal class UpdateFolderResponse : BaseResponseMessage
    {
    }

    internal class GetFolderResponse : BaseResponseMessage
    {
    }

    internal class CreateFolderResponse : BaseResponseMessage
    {
    }

    internal class EmptyFolderResponse : BaseResponseMessage
    {
    }
}
