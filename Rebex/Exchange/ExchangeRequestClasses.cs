/*
 * Defines the data objects for mailbox service requests, the option objects they nest, and header
 * objects that derive from SoapHeader. Every type is a plain holder of public fields with a
 * parameterless constructor, and only two constructors assign anything. Abstract or shared base
 * types (ExchangeRequest, RuleOperation, ChangeDescription, PagingBase, GroupByBase,
 * StateDefinitionBase, MailboxLocator) let a single field or array hold any of several shapes,
 * which the runtime type then tells apart. Value-type options often come with a companion bool
 * ending in Specified, because an int, bool, enum or DateTime cannot be null and so cannot show on
 * its own that it was left unset. None of these classes validates, copies or serializes its own
 * data.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.IO;
using System.Net.Security;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex;

namespace Rebex.Exchange
{
	/// <summary>
	/// Declares no members, so an instance carries only what BaseResponseMessage defines;
	/// ReservedTypeB, C and D are shaped the same way and differ only by their type.
	/// </summary>
	internal class ReservedTypeA : BaseResponseMessage
	{
		public ReservedTypeA()
		{
		}
	}
	internal class ReservedTypeB : BaseResponseMessage
	{
		public ReservedTypeB()
		{
		}
	}
	internal class ReservedTypeC : BaseResponseMessage
	{
		public ReservedTypeC()
		{
		}
	}
	internal class ReservedTypeD : BaseResponseMessage
	{
		public ReservedTypeD()
		{
		}
	}
	/// <summary>
	/// Not abstract, so a bare instance with no data is allowed; StateDefinition.Definition is
	/// typed as this class, so it can also hold any of the three subclasses that follow.
	/// </summary>
	internal class StateDefinitionBase
	{
		public StateDefinitionBase()
		{
		}
	}
	/// <summary>
	/// Both locations are plain strings and start as null; nothing here parses or checks them.
	/// </summary>
	internal class LocationBasedStateDefinition : StateDefinitionBase
	{
		public string OrganizerLocation;
		public string AttendeeLocation;
		public LocationBasedStateDefinition()
		{
		}
	}
	internal class DeleteFromFolderStateDefinition : StateDefinitionBase
	{
		public DeleteFromFolderStateDefinition()
		{
		}
	}
	/// <summary>
	/// OccurrenceKey has no companion flag, so it starts at DateTime.MinValue and cannot be marked
	/// absent, while IsOccurrenceDeleted can.
	/// </summary>
	internal class DeletedOccurrenceStateDefinition : StateDefinitionBase
	{
		public System.DateTime OccurrenceKey;
		public bool IsOccurrenceDeleted;
		/// <summary>
		/// A bool cannot be null, so this flag is what separates an explicit false in
		/// IsOccurrenceDeleted from no value; assigning IsOccurrenceDeleted leaves this flag as it
		/// was, so callers set both.
		/// </summary>
		public bool IsOccurrenceDeletedSpecified;
		public DeletedOccurrenceStateDefinition()
		{
		}
	}
	/// <summary>
	/// Wrapper holding one state definition; because Definition is the base type, the subclass
	/// stored there decides which kind of state is described.
	/// </summary>
	internal class StateDefinition
	{
		public StateDefinitionBase Definition;
		public StateDefinition()
		{
		}
	}
	/// <summary>
	/// ActionId has no companion flag, so an unassigned instance still holds the enum's zero value
	/// rather than an absent one.
	/// </summary>
	internal class ClientExtensionAction
	{
		public ClientExtension Extension;
		public SetClientExtensionActionIdType ActionId;
		public string ExtensionId;
		public ClientExtensionAction()
		{
		}
	}
	/// <summary>
	/// Both id arrays and UserId are null until assigned; EnabledOnly is paired with a flag so that
	/// false can be told apart from unset.
	/// </summary>
	internal class ClientExtensionUserParameters
	{
		public string[] UserEnabledExtensions;
		public string[] UserDisabledExtensions;
		public string UserId;
		public bool EnabledOnly;
		public bool EnabledOnlySpecified;
		public ClientExtensionUserParameters()
		{
		}
	}
	/// <summary>
	/// Sync state is held here as raw bytes, unlike the string SyncState used by the folder sync
	/// requests further down.
	/// </summary>
	internal class ConversationRequest
	{
		public ItemId ConversationId;
		public byte[] SyncState;
		public ConversationRequest()
		{
		}
	}
	/// <summary>
	/// BaseShape has no flag and so always holds a value; AdditionalProperties is null when no
	/// extra fields are wanted.
	/// </summary>
	internal class PreviewItemResponseShape
	{
		public PreviewItemBaseShapeType BaseShape;
		public PathToExtendedField[] AdditionalProperties;
		public PreviewItemResponseShape()
		{
		}
	}
	/// <summary>
	/// Abstract root of rule edits; UpdateInboxRulesRequest.Operations is an array of this type, so
	/// one request can mix delete, create and set operations.
	/// </summary>
	internal abstract class RuleOperation
	{
		protected RuleOperation()
		{
		}
	}
	/// <summary>
	/// Identifies the rule only by its id string, whereas the create and set operations carry a
	/// whole Rule object.
	/// </summary>
	internal class DeleteRuleOperation : RuleOperation
	{
		public string RuleId;
		public DeleteRuleOperation()
		{
		}
	}
	internal class CreateRuleOperation : RuleOperation
	{
		public Rule Rule;
		public CreateRuleOperation()
		{
		}
	}
	internal class SetRuleOperation : RuleOperation
	{
		public Rule Rule;
		public SetRuleOperation()
		{
		}
	}
	/// <summary>
	/// Carries one arbitrary XML element; whatever element the caller assigns is kept as is.
	/// </summary>
	internal class ConfigurationRequestDetails
	{
		public System.Xml.XmlElement Any;
		public ConfigurationRequestDetails()
		{
		}
	}
	/// <summary>
	/// NewReminderTime is a string, not a DateTime, so its format is whatever the caller writes;
	/// nothing here parses it.
	/// </summary>
	internal class ReminderItemAction
	{
		public ReminderActionType ActionType;
		public ItemId ItemId;
		public string NewReminderTime;
		public ReminderItemAction()
		{
		}
	}
	/// <summary>
	/// Each int, enum and DateTime option has its own flag; for example GoodThreshold = 25 with
	/// GoodThresholdSpecified still false is a state these fields allow, so both must be set
	/// together. DetailedSuggestionsWindow and GlobalObjectId are references and use null for
	/// absent.
	/// </summary>
	internal class SuggestionsViewOptions
	{
		public int GoodThreshold;
		public bool GoodThresholdSpecified;
		public int MaximumResultsByDay;
		public bool MaximumResultsByDaySpecified;
		public int MaximumNonWorkHourResultsByDay;
		public bool MaximumNonWorkHourResultsByDaySpecified;
		public int MeetingDurationInMinutes;
		public bool MeetingDurationInMinutesSpecified;
		public SuggestionQuality MinimumSuggestionQuality;
		public bool MinimumSuggestionQualitySpecified;
		public Duration DetailedSuggestionsWindow;
		public System.DateTime CurrentMeetingTime;
		public bool CurrentMeetingTimeSpecified;
		public string GlobalObjectId;
		public SuggestionsViewOptions()
		{
		}
	}
	/// <summary>
	/// TimeWindow is a reference with no flag, while the merge interval and the requested view each
	/// pair with a flag.
	/// </summary>
	internal class FreeBusyViewOptions
	{
		public Duration TimeWindow;
		public int MergedFreeBusyIntervalInMinutes;
		public bool MergedFreeBusyIntervalInMinutesSpecified;
		public FreeBusyViewType RequestedView;
		public bool RequestedViewSpecified;
		public FreeBusyViewOptions()
		{
		}
	}
	internal class EmailAddressInfo
	{
		public string Name;
		public string Address;
		public string RoutingType;
		public EmailAddressInfo()
		{
		}
	}
	/// <summary>
	/// AttendeeType has no flag and so always carries a value, its zero value by default;
	/// ExcludeConflicts is paired with a flag.
	/// </summary>
	internal class MailboxData
	{
		public EmailAddressInfo Email;
		public MeetingAttendeeType AttendeeType;
		public bool ExcludeConflicts;
		public bool ExcludeConflictsSpecified;
		public MailboxData()
		{
		}
	}
	/// <summary>
	/// Does not derive from BaseSubscriptionRequest: it repeats the folder, event and all-folders
	/// fields but has no Watermark.
	/// </summary>
	internal class StreamingSubscriptionRequest
	{
		public BaseFolderId[] FolderIds;
		public NotificationEventTypeType[] EventTypes;
		public bool SubscribeToAllFolders;
		public bool SubscribeToAllFoldersSpecified;
		public StreamingSubscriptionRequest()
		{
		}
	}
	/// <summary>
	/// Shared fields for pull and push subscriptions; FolderIds, EventTypes and Watermark are null
	/// until assigned.
	/// </summary>
	internal abstract class BaseSubscriptionRequest
	{
		public BaseFolderId[] FolderIds;
		public NotificationEventTypeType[] EventTypes;
		public string Watermark;
		public bool SubscribeToAllFolders;
		public bool SubscribeToAllFoldersSpecified;
		protected BaseSubscriptionRequest()
		{
		}
	}
	internal class PullSubscriptionRequest : BaseSubscriptionRequest
	{
		/// <summary>
		/// Plain int with no flag, so an unassigned request holds 0.
		/// </summary>
		public int Timeout;
		public PullSubscriptionRequest()
		{
		}
	}
	/// <summary>
	/// StatusFrequency is an int without a flag and starts at 0; Url and CallerData are strings
	/// that start as null.
	/// </summary>
	internal class PushSubscriptionRequest : BaseSubscriptionRequest
	{
		public int StatusFrequency;
		public string Url;
		public string CallerData;
		public PushSubscriptionRequest()
		{
		}
	}
	internal class TokenRequest
	{
		public string Id;
		public ClientAccessTokenTypeType TokenType;
		public string Scope;
		public TokenRequest()
		{
		}
	}
	/// <summary>
	/// Each bool and enum option is paired with a flag, and AdditionalProperties adds extra paths
	/// beyond those options.
	/// </summary>
	internal class ContentResponseShape
	{
		public bool IncludeMimeContent;
		public bool IncludeMimeContentSpecified;
		public BodyTypeResponseType BodyType;
		public bool BodyTypeSpecified;
		public bool FilterHtmlContent;
		public bool FilterHtmlContentSpecified;
		public BasePathToElement[] AdditionalProperties;
		public ContentResponseShape()
		{
		}
	}
	/// <summary>
	/// Every member but GroupType is a string that starts as null; GroupType is an enum and so
	/// needs its flag to show it was set.
	/// </summary>
	internal class MasterMailbox
	{
		public string MailboxType;
		public string Alias;
		public string DisplayName;
		public string SmtpAddress;
		public ModernGroupTypeType GroupType;
		public bool GroupTypeSpecified;
		public string Description;
		public string Photo;
		public string SharePointUrl;
		public string InboxUrl;
		public string CalendarUrl;
		public string DomainController;
		public MasterMailbox()
		{
		}
	}
	/// <summary>
	/// Concrete base whose two subclasses add no members, so only the declared types of
	/// MailboxAssociation.Group and User tell a group locator from a user locator.
	/// </summary>
	internal class MailboxLocator
	{
		public string ExternalDirectoryObjectId;
		public string LegacyDn;
		public MailboxLocator()
		{
		}
	}
	internal class UserLocator : MailboxLocator
	{
		public UserLocator()
		{
		}
	}
	internal class GroupLocator : MailboxLocator
	{
		public GroupLocator()
		{
		}
	}
	/// <summary>
	/// JoinDate is paired with a flag because a DateTime otherwise defaults to DateTime.MinValue
	/// and would look like a real date.
	/// </summary>
	internal class MailboxAssociation
	{
		public GroupLocator Group;
		public UserLocator User;
		public bool IsMember;
		public bool IsMemberSpecified;
		public System.DateTime JoinDate;
		public bool JoinDateSpecified;
		public bool IsPin;
		public bool IsPinSpecified;
		public string JoinedBy;
		public MailboxAssociation()
		{
		}
	}
	internal class PersonaResponseShape
	{
		public DefaultShapeNamesType BaseShape;
		public BasePathToElement[] AdditionalProperties;
		public PersonaResponseShape()
		{
		}
	}
	/// <summary>
	/// Action has no flag and always holds a value, while the optional value-type settings each
	/// have one; the folder ids, Categories, RetentionPolicyTagId and Flag are references and use
	/// null for absent.
	/// </summary>
	internal class ConversationAction
	{
		public ConversationActionTypeType Action;
		public ItemId ConversationId;
		public TargetFolderId ContextFolderId;
		public System.DateTime ConversationLastSyncTime;
		public bool ConversationLastSyncTimeSpecified;
		public bool ProcessRightAway;
		public bool ProcessRightAwaySpecified;
		public TargetFolderId DestinationFolderId;
		public string[] Categories;
		public bool EnableAlwaysDelete;
		public bool EnableAlwaysDeleteSpecified;
		public bool IsRead;
		public bool IsReadSpecified;
		public DisposalType DeleteType;
		public bool DeleteTypeSpecified;
		public RetentionType RetentionPolicyType;
		public bool RetentionPolicyTypeSpecified;
		public string RetentionPolicyTagId;
		public Flag Flag;
		public bool SuppressReadReceipts;
		public bool SuppressReadReceiptsSpecified;
		public ConversationAction()
		{
		}
	}
	internal class ConversationResponseShape
	{
		public DefaultShapeNamesType BaseShape;
		public BasePathToElement[] AdditionalProperties;
		public ConversationResponseShape()
		{
		}
	}
	/// <summary>
	/// Three bool options each with a flag, plus the query text in Value, which is null until
	/// assigned.
	/// </summary>
	internal class QueryStringOptions
	{
		public bool ResetCache;
		public bool ResetCacheSpecified;
		public bool ReturnHighlightTerms;
		public bool ReturnHighlightTermsSpecified;
		public bool ReturnDeletedItems;
		public bool ReturnDeletedItemsSpecified;
		public string Value;
		public QueryStringOptions()
		{
		}
	}
	/// <summary>
	/// Pairs one property path with a direction; the find requests take arrays of these, so several
	/// sort keys can be given.
	/// </summary>
	internal class FieldOrder
	{
		public BasePathToElement Path;
		public SortDirectionType Order;
		public FieldOrder()
		{
		}
	}
	internal class AggregateOnInfo
	{
		public BasePathToElement Path;
		public AggregateType Aggregate;
		public AggregateOnInfo()
		{
		}
	}
	/// <summary>
	/// Abstract root for grouping; FindItemRequest.Grouping is typed as this class, so it can hold
	/// either subclass, and both inherit Order.
	/// </summary>
	internal abstract class GroupByBase
	{
		public SortDirectionType Order;
		protected GroupByBase()
		{
		}
	}
	internal class DistinguishedGroupBy : GroupByBase
	{
		public StandardGroupByType StandardGroupBy;
		public DistinguishedGroupBy()
		{
		}
	}
	/// <summary>
	/// Groups by an arbitrary property path; AggregateOn may be null when no aggregate is wanted.
	/// </summary>
	internal class FieldGroupBy : GroupByBase
	{
		public BasePathToElement Path;
		public AggregateOnInfo AggregateOn;
		public FieldGroupBy()
		{
		}
	}
	/// <summary>
	/// Ties one item id to its list of updates; each entry may be a set, append or delete
	/// description.
	/// </summary>
	internal class ItemChange
	{
		public BaseItemId ItemId;
		public ItemChangeDescription[] Updates;
		public ItemChange()
		{
		}
	}
	/// <summary>
	/// Abstract root of the change descriptions; Path is the only member shared by the item and
	/// folder branches.
	/// </summary>
	internal abstract class ChangeDescription
	{
		public BasePathToElement Path;
		protected ChangeDescription()
		{
		}
	}
	/// <summary>
	/// Concrete base of the item branch; ItemChange.Updates and
	/// UpdateItemInRecoverableItemsRequest.Updates are arrays of this type, so they can mix set,
	/// append and delete entries.
	/// </summary>
	internal class ItemChangeDescription : ChangeDescription
	{
		public ItemChangeDescription()
		{
		}
	}
	/// <summary>
	/// Carries the item whose value for Path is to be written.
	/// </summary>
	internal class SetItemField : ItemChangeDescription
	{
		public Item Item;
		public SetItemField()
		{
		}
	}
	/// <summary>
	/// Concrete base of the folder branch; FolderChange.Updates takes any mix of its three
	/// subclasses.
	/// </summary>
	internal class FolderChangeDescription : ChangeDescription
	{
		public FolderChangeDescription()
		{
		}
	}
	internal class SetFolderField : FolderChangeDescription
	{
		public BaseFolder Folder;
		public SetFolderField()
		{
		}
	}
	/// <summary>
	/// Adds nothing to the base, so the inherited Path alone names the field it acts on.
	/// </summary>
	internal class DeleteFolderField : FolderChangeDescription
	{
		public DeleteFolderField()
		{
		}
	}
	internal class AppendToFolderField : FolderChangeDescription
	{
		public BaseFolder Folder;
		public AppendToFolderField()
		{
		}
	}
	/// <summary>
	/// Like DeleteFolderField, it adds no members and relies on the inherited Path.
	/// </summary>
	internal class DeleteItemField : ItemChangeDescription
	{
		public DeleteItemField()
		{
		}
	}
	internal class AppendToItemField : ItemChangeDescription
	{
		public Item Item;
		public AppendToItemField()
		{
		}
	}
	/// <summary>
	/// BaseShape has no flag and always holds a value; the other value-type options are paired with
	/// flags, and InlineImageUrlTemplate is a string that is null when unset.
	/// </summary>
	internal class ItemResponseShape
	{
		public DefaultShapeNamesType BaseShape;
		public bool IncludeMimeContent;
		public bool IncludeMimeContentSpecified;
		public BodyTypeResponseType BodyType;
		public bool BodyTypeSpecified;
		public BodyTypeResponseType UniqueBodyType;
		public bool UniqueBodyTypeSpecified;
		public BodyTypeResponseType NormalizedBodyType;
		public bool NormalizedBodyTypeSpecified;
		public bool FilterHtmlContent;
		public bool FilterHtmlContentSpecified;
		public bool ConvertHtmlCodePageToUTF8;
		public bool ConvertHtmlCodePageToUTF8Specified;
		public string InlineImageUrlTemplate;
		public bool BlockExternalImages;
		public bool BlockExternalImagesSpecified;
		public bool AddBlankTargetToLinks;
		public bool AddBlankTargetToLinksSpecified;
		/// <summary>
		/// The flag is what separates an explicit 0 from the default 0 that an unassigned int
		/// holds.
		/// </summary>
		public int MaximumBodySize;
		public bool MaximumBodySizeSpecified;
		public BasePathToElement[] AdditionalProperties;
		public ItemResponseShape()
		{
		}
	}
	internal class FolderChange
	{
		public BaseFolderId FolderId;
		public FolderChangeDescription[] Updates;
		public FolderChange()
		{
		}
	}
	/// <summary>
	/// Abstract root of paging; the Paging fields of the find requests are typed as this class, so
	/// any of the five views can be used, each inheriting MaxEntriesReturned and its flag.
	/// </summary>
	internal abstract class PagingBase
	{
		public int MaxEntriesReturned;
		public bool MaxEntriesReturnedSpecified;
		protected PagingBase()
		{
		}
	}
	internal class ContactsPageView : PagingBase
	{
		public string InitialName;
		public string FinalName;
		public ContactsPageView()
		{
		}
	}
	/// <summary>
	/// Neither date has a flag, so an unassigned view spans DateTime.MinValue to DateTime.MinValue.
	/// </summary>
	internal class CalendarPageView : PagingBase
	{
		public System.DateTime StartDate;
		public System.DateTime EndDate;
		public CalendarPageView()
		{
		}
	}
	internal class SeekToConditionPageView : PagingBase
	{
		public Restriction Condition;
		public IndexBasePointType BasePoint;
		public SeekToConditionPageView()
		{
		}
	}
	/// <summary>
	/// Holds the fraction as two ints that both start at 0; no division happens here, so a zero
	/// Denominator is stored as given.
	/// </summary>
	internal class FractionalPageView : PagingBase
	{
		public int Numerator;
		public int Denominator;
		public FractionalPageView()
		{
		}
	}
	/// <summary>
	/// FindPeopleRequest uses this view type directly instead of the PagingBase base type.
	/// </summary>
	internal class IndexedPageView : PagingBase
	{
		public int Offset;
		public IndexBasePointType BasePoint;
		public IndexedPageView()
		{
		}
	}
	/// <summary>
	/// The item content is held as a byte array; CreateAction has no flag, while IsAssociated does.
	/// </summary>
	internal class UploadItem
	{
		public FolderId ParentFolderId;
		public ItemId ItemId;
		public byte[] Data;
		public CreateActionType CreateAction;
		public bool IsAssociated;
		public bool IsAssociatedSpecified;
		public UploadItem()
		{
		}
	}
	internal class FolderResponseShape
	{
		public DefaultShapeNamesType BaseShape;
		public BasePathToElement[] AdditionalProperties;
		public FolderResponseShape()
		{
		}
	}
	/// <summary>
	/// Abstract root of every request type in this file, with no members of its own.
	/// </summary>
	internal abstract class ExchangeRequest
	{
		protected ExchangeRequest()
		{
		}
	}
	internal class GetUMSubscriberCallAnsweringDataRequest : ExchangeRequest
	{
		/// <summary>
		/// Timeout is a string here, unlike the int Timeout of PullSubscriptionRequest.
		/// </summary>
		public string Timeout;
		public GetUMSubscriberCallAnsweringDataRequest()
		{
		}
	}
	internal class GetClientIntentRequest : ExchangeRequest
	{
		public string GlobalObjectId;
		public StateDefinition StateDefinition;
		public GetClientIntentRequest()
		{
		}
	}
	internal class InitUMMailboxRequest : ExchangeRequest
	{
		public InitUMMailboxRequest()
		{
		}
	}
	/// <summary>
	/// Has the same two fields as SaveUMPinRequest; only the type tells the two requests apart.
	/// </summary>
	internal class ValidateUMPinRequest : ExchangeRequest
	{
		public PinInfo PinInfo;
		public string UserUMMailboxPolicyGuid;
		public ValidateUMPinRequest()
		{
		}
	}
	internal class SaveUMPinRequest : ExchangeRequest
	{
		public PinInfo PinInfo;
		public string UserUMMailboxPolicyGuid;
		public SaveUMPinRequest()
		{
		}
	}
	internal class ResetUMMailboxRequest : ExchangeRequest
	{
		/// <summary>
		/// Plain bool with no flag, so an unassigned request holds false.
		/// </summary>
		public bool KeepProperties;
		public ResetUMMailboxRequest()
		{
		}
	}
	internal class GetUMPinRequest : ExchangeRequest
	{
		public GetUMPinRequest()
		{
		}
	}
	internal class GetUMCallSummaryRequest : ExchangeRequest
	{
		public string DialPlanGuid;
		public string GatewayGuid;
		public UMCDRGroupByType GroupRecordsBy;
		public GetUMCallSummaryRequest()
		{
		}
	}
	/// <summary>
	/// Dates and paging values each come with a flag, while UserLegacyExchangeDN and FilterBy have
	/// none.
	/// </summary>
	internal class GetUMCallDataRecordsRequest : ExchangeRequest
	{
		public System.DateTime StartDateTime;
		public bool StartDateTimeSpecified;
		public System.DateTime EndDateTime;
		public bool EndDateTimeSpecified;
		public int Offset;
		public bool OffsetSpecified;
		public int NumberOfRecords;
		public bool NumberOfRecordsSpecified;
		public string UserLegacyExchangeDN;
		public UMCDRFilterByType FilterBy;
		public GetUMCallDataRecordsRequest()
		{
		}
	}
	internal class CreateUMCallDataRecordRequest : ExchangeRequest
	{
		public CDRData CallDataRecord;
		public CreateUMCallDataRecordRequest()
		{
		}
	}
	/// <summary>
	/// AudioData is raw bytes; RecognitionId is a reference that stays null until assigned.
	/// </summary>
	internal class CompleteFindInGALSpeechRecognitionRequest : ExchangeRequest
	{
		public RecognitionId RecognitionId;
		public byte[] AudioData;
		public CompleteFindInGALSpeechRecognitionRequest()
		{
		}
	}
	internal class StartFindInGALSpeechRecognitionRequest : ExchangeRequest
	{
		public string Culture;
		public string TimeZone;
		public string UserObjectGuid;
		public string TenantGuid;
		public StartFindInGALSpeechRecognitionRequest()
		{
		}
	}
	internal class GetUserPhotoRequest : ExchangeRequest
	{
		public string Email;
		public UserPhotoSizeType SizeRequested;
		public GetUserPhotoRequest()
		{
		}
	}
	internal class GetUserRetentionPolicyTagsRequest : ExchangeRequest
	{
		public GetUserRetentionPolicyTagsRequest()
		{
		}
	}
	internal class SetImListMigrationCompletedRequest : ExchangeRequest
	{
		public bool ImListMigrationCompleted;
		public SetImListMigrationCompletedRequest()
		{
		}
	}
	internal class SetImGroupRequest : ExchangeRequest
	{
		public ItemId GroupId;
		public string NewDisplayName;
		public SetImGroupRequest()
		{
		}
	}
	internal class RemoveImGroupRequest : ExchangeRequest
	{
		public ItemId GroupId;
		public RemoveImGroupRequest()
		{
		}
	}
	internal class RemoveDistributionGroupFromImListRequest : ExchangeRequest
	{
		public ItemId GroupId;
		public RemoveDistributionGroupFromImListRequest()
		{
		}
	}
	internal class RemoveContactFromImListRequest : ExchangeRequest
	{
		public ItemId ContactId;
		public RemoveContactFromImListRequest()
		{
		}
	}
	/// <summary>
	/// Three independent arrays; any of them may be left null.
	/// </summary>
	internal class GetImItemsRequest : ExchangeRequest
	{
		public BaseItemId[] ContactIds;
		public BaseItemId[] GroupIds;
		public PathToExtendedField[] ExtendedProperties;
		public GetImItemsRequest()
		{
		}
	}
	internal class GetImItemListRequest : ExchangeRequest
	{
		public PathToExtendedField[] ExtendedProperties;
		public GetImItemListRequest()
		{
		}
	}
	internal class AddDistributionGroupToImListRequest : ExchangeRequest
	{
		public string SmtpAddress;
		public string DisplayName;
		public AddDistributionGroupToImListRequest()
		{
		}
	}
	internal class AddImGroupRequest : ExchangeRequest
	{
		public string DisplayName;
		public AddImGroupRequest()
		{
		}
	}
	internal class AddImContactToGroupRequest : ExchangeRequest
	{
		public ItemId ContactId;
		public ItemId GroupId;
		public AddImContactToGroupRequest()
		{
		}
	}
	internal class RemoveImContactFromGroupRequest : ExchangeRequest
	{
		public ItemId ContactId;
		public ItemId GroupId;
		public RemoveImContactFromGroupRequest()
		{
		}
	}
	/// <summary>
	/// Carries three address strings and the target group id, all null until assigned.
	/// </summary>
	internal class AddNewTelUriContactToGroupRequest : ExchangeRequest
	{
		public string TelUriAddress;
		public string ImContactSipUriAddress;
		public string ImTelephoneNumber;
		public ItemId GroupId;
		public AddNewTelUriContactToGroupRequest()
		{
		}
	}
	internal class AddNewImContactToGroupRequest : ExchangeRequest
	{
		public string ImAddress;
		public string DisplayName;
		public ItemId GroupId;
		public AddNewImContactToGroupRequest()
		{
		}
	}
	internal class DisableAppRequest : ExchangeRequest
	{
		public string Id;
		public DisableReasonType DisableReason;
		public DisableAppRequest()
		{
		}
	}
	internal class UninstallAppRequest : ExchangeRequest
	{
		public string Id;
		public UninstallAppRequest()
		{
		}
	}
	/// <summary>
	/// The manifest is passed as raw bytes, with no parsing here.
	/// </summary>
	internal class InstallAppRequest : ExchangeRequest
	{
		public byte[] Manifest;
		public InstallAppRequest()
		{
		}
	}
	/// <summary>
	/// IsJunk and MoveItem have no flags, so both default to false.
	/// </summary>
	internal class MarkAsJunkRequest : ExchangeRequest
	{
		public BaseItemId[] ItemIds;
		public bool IsJunk;
		public bool MoveItem;
		public MarkAsJunkRequest()
		{
		}
	}
	internal class GetAppMarketplaceUrlRequest : ExchangeRequest
	{
		public GetAppMarketplaceUrlRequest()
		{
		}
	}
	internal class GetEncryptionConfigurationRequest : ExchangeRequest
	{
		public GetEncryptionConfigurationRequest()
		{
		}
	}
	internal class SetEncryptionConfigurationRequest : ExchangeRequest
	{
		public string ImageBase64;
		public string EmailText;
		public string PortalText;
		public string DisclaimerText;
		public SetEncryptionConfigurationRequest()
		{
		}
	}
	/// <summary>
	/// Holds a list of extension actions, each naming its own action id.
	/// </summary>
	internal class SetClientExtensionRequest : ExchangeRequest
	{
		public ClientExtensionAction[] Actions;
		public SetClientExtensionRequest()
		{
		}
	}
	internal class GetAppManifestsRequest : ExchangeRequest
	{
		public GetAppManifestsRequest()
		{
		}
	}
	/// <summary>
	/// IsDebug is paired with a flag, while the id array and user parameters are references that
	/// may be null.
	/// </summary>
	internal class GetClientExtensionRequest : ExchangeRequest
	{
		public string[] ClientExtensionIds;
		public ClientExtensionUserParameters UserParameters;
		public bool IsDebug;
		public bool IsDebugSpecified;
		public GetClientExtensionRequest()
		{
		}
	}
	/// <summary>
	/// MaxItemsToReturn, SortOrder and MailboxScope each pair with a flag; ItemShape and
	/// Conversations are references.
	/// </summary>
	internal class GetConversationItemsRequest : ExchangeRequest
	{
		public ItemResponseShape ItemShape;
		public BaseFolderId[] FoldersToIgnore;
		public int MaxItemsToReturn;
		public bool MaxItemsToReturnSpecified;
		public ConversationNodeSortOrder SortOrder;
		public bool SortOrderSpecified;
		public MailboxSearchLocationType MailboxScope;
		public bool MailboxScopeSpecified;
		public ConversationRequest[] Conversations;
		public GetConversationItemsRequest()
		{
		}
	}
	/// <summary>
	/// ReadFlag and SuppressReadReceipts have no flags, so both default to false.
	/// </summary>
	internal class MarkAllItemsAsReadRequest : ExchangeRequest
	{
		public bool ReadFlag;
		public bool SuppressReadReceipts;
		public BaseFolderId[] FolderIds;
		public MarkAllItemsAsReadRequest()
		{
		}
	}
	/// <summary>
	/// Paging here is by PageSize and a string PageItemReference with a direction, instead of a
	/// PagingBase view.
	/// </summary>
	internal class GetNonIndexableItemDetailsRequest : ExchangeRequest
	{
		public string[] Mailboxes;
		public int PageSize;
		public bool PageSizeSpecified;
		public string PageItemReference;
		public SearchPageDirectionType PageDirection;
		public bool PageDirectionSpecified;
		public bool SearchArchiveOnly;
		public bool SearchArchiveOnlySpecified;
		public GetNonIndexableItemDetailsRequest()
		{
		}
	}
	internal class GetNonIndexableItemStatisticsRequest : ExchangeRequest
	{
		public string[] Mailboxes;
		public bool SearchArchiveOnly;
		public bool SearchArchiveOnlySpecified;
		public GetNonIndexableItemStatisticsRequest()
		{
		}
	}
	/// <summary>
	/// ActionType has no flag and always holds a value; the two bool options are paired with flags,
	/// and ItemHoldPeriod is a string.
	/// </summary>
	internal class SetHoldOnMailboxesRequest : ExchangeRequest
	{
		public HoldActionType ActionType;
		public string HoldId;
		public string Query;
		public string[] Mailboxes;
		public string Language;
		public bool IncludeNonIndexableItems;
		public bool IncludeNonIndexableItemsSpecified;
		public bool Deduplication;
		public bool DeduplicationSpecified;
		public string ItemHoldPeriod;
		public string InPlaceHoldIdentity;
		public SetHoldOnMailboxesRequest()
		{
		}
	}
	internal class GetHoldOnMailboxesRequest : ExchangeRequest
	{
		public string HoldId;
		public GetHoldOnMailboxesRequest()
		{
		}
	}
	internal class GetDiscoverySearchConfigurationRequest : ExchangeRequest
	{
		public string SearchId;
		public bool ExpandGroupMembership;
		public bool ExpandGroupMembershipSpecified;
		public bool InPlaceHoldConfigurationOnly;
		public bool InPlaceHoldConfigurationOnlySpecified;
		public GetDiscoverySearchConfigurationRequest()
		{
		}
	}
	/// <summary>
	/// Paging follows the same PageSize, PageItemReference and PageDirection pattern as the
	/// non-indexable item request.
	/// </summary>
	internal class SearchMailboxesRequest : ExchangeRequest
	{
		public MailboxQuery[] SearchQueries;
		public SearchResultType ResultType;
		public PreviewItemResponseShape PreviewItemResponseShape;
		public FieldOrder SortBy;
		public string Language;
		public bool Deduplication;
		public bool DeduplicationSpecified;
		public int PageSize;
		public bool PageSizeSpecified;
		public string PageItemReference;
		public SearchPageDirectionType PageDirection;
		public bool PageDirectionSpecified;
		public SearchMailboxesRequest()
		{
		}
	}
	internal class GetSearchableMailboxesRequest : ExchangeRequest
	{
		public string SearchFilter;
		public bool ExpandGroupMembership;
		public bool ExpandGroupMembershipSpecified;
		public GetSearchableMailboxesRequest()
		{
		}
	}
	/// <summary>
	/// FromDate and ToDate each pair with a flag, so an open-ended range is expressed by leaving
	/// one flag false.
	/// </summary>
	internal class FindMailboxStatisticsByKeywordsRequest : ExchangeRequest
	{
		public UserMailbox[] Mailboxes;
		public string[] Keywords;
		public string Language;
		public string[] Senders;
		public string[] Recipients;
		public System.DateTime FromDate;
		public bool FromDateSpecified;
		public System.DateTime ToDate;
		public bool ToDateSpecified;
		public SearchItemKindType[] MessageTypes;
		public bool SearchDumpster;
		public bool SearchDumpsterSpecified;
		public bool IncludePersonalArchive;
		public bool IncludePersonalArchiveSpecified;
		public bool IncludeUnsearchableItems;
		public bool IncludeUnsearchableItemsSpecified;
		public FindMailboxStatisticsByKeywordsRequest()
		{
		}
	}
	/// <summary>
	/// Operations may mix the three RuleOperation subclasses in one array.
	/// </summary>
	internal class UpdateInboxRulesRequest : ExchangeRequest
	{
		public string MailboxSmtpAddress;
		public bool RemoveOutlookRuleBlob;
		public bool RemoveOutlookRuleBlobSpecified;
		public RuleOperation[] Operations;
		public UpdateInboxRulesRequest()
		{
		}
	}
	internal class GetInboxRulesRequest : ExchangeRequest
	{
		public string MailboxSmtpAddress;
		public GetInboxRulesRequest()
		{
		}
	}
	/// <summary>
	/// ReportTemplate has no flag; ReturnQueueEvents has one; the remaining members are references.
	/// </summary>
	internal class GetMessageTrackingReportRequest : ExchangeRequest
	{
		public string Scope;
		public MessageTrackingReportTemplateType ReportTemplate;
		public EwsEmailAddress RecipientFilter;
		public string MessageTrackingReportId;
		public bool ReturnQueueEvents;
		public bool ReturnQueueEventsSpecified;
		public string DiagnosticsLevel;
		public TrackingProperty[] Properties;
		public GetMessageTrackingReportRequest()
		{
		}
	}
	/// <summary>
	/// Start and end times each have their own flag, so either bound can be left out.
	/// </summary>
	internal class FindMessageTrackingReportRequest : ExchangeRequest
	{
		public string Scope;
		public string Domain;
		public EwsEmailAddress Sender;
		public EwsEmailAddress PurportedSender;
		public EwsEmailAddress Recipient;
		public string Subject;
		public System.DateTime StartDateTime;
		public bool StartDateTimeSpecified;
		public System.DateTime EndDateTime;
		public bool EndDateTimeSpecified;
		public string MessageId;
		public EwsEmailAddress FederatedDeliveryMailbox;
		public string DiagnosticsLevel;
		public string ServerHint;
		public TrackingProperty[] Properties;
		public FindMessageTrackingReportRequest()
		{
		}
	}
	/// <summary>
	/// ConfigurationRequestDetails wraps one arbitrary XML element, as defined above.
	/// </summary>
	internal class GetServiceConfigurationRequest : ExchangeRequest
	{
		public EwsEmailAddress ActingAs;
		public ServiceConfigurationType[] RequestedConfiguration;
		public ConfigurationRequestDetails ConfigurationRequestDetails;
		public GetServiceConfigurationRequest()
		{
		}
	}
	internal class PerformReminderActionRequest : ExchangeRequest
	{
		public ReminderItemAction[] ReminderItemActions;
		public PerformReminderActionRequest()
		{
		}
	}
	/// <summary>
	/// Begin, end, maximum count and reminder type each pair with a flag.
	/// </summary>
	internal class GetRemindersRequest : ExchangeRequest
	{
		public System.DateTime BeginTime;
		public bool BeginTimeSpecified;
		public System.DateTime EndTime;
		public bool EndTimeSpecified;
		public int MaxItems;
		public bool MaxItemsSpecified;
		public GetRemindersTypeReminderType ReminderType;
		public bool ReminderTypeSpecified;
		public GetRemindersRequest()
		{
		}
	}
	internal class GetRoomsRequest : ExchangeRequest
	{
		public EwsEmailAddress RoomList;
		public GetRoomsRequest()
		{
		}
	}
	internal class GetRoomListsRequest : ExchangeRequest
	{
		public GetRoomListsRequest()
		{
		}
	}
	internal class UnpinTeamMailboxRequest : ExchangeRequest
	{
		public EwsEmailAddress EmailAddress;
		public UnpinTeamMailboxRequest()
		{
		}
	}
	/// <summary>
	/// State has no flag, so an unassigned request holds its zero value.
	/// </summary>
	internal class SetTeamMailboxRequest : ExchangeRequest
	{
		public EwsEmailAddress EmailAddress;
		public string SharePointSiteUrl;
		public TeamMailboxLifecycleStateType State;
		public SetTeamMailboxRequest()
		{
		}
	}
	/// <summary>
	/// Create and update take a whole UserConfiguration, while get and delete take only its name.
	/// </summary>
	internal class UpdateUserConfigurationRequest : ExchangeRequest
	{
		public UserConfiguration UserConfiguration;
		public UpdateUserConfigurationRequest()
		{
		}
	}
	internal class GetUserConfigurationRequest : ExchangeRequest
	{
		public UserConfigurationName UserConfigurationName;
		public UserConfigurationPropertyType UserConfigurationProperties;
		public GetUserConfigurationRequest()
		{
		}
	}
	internal class DeleteUserConfigurationRequest : ExchangeRequest
	{
		public UserConfigurationName UserConfigurationName;
		public DeleteUserConfigurationRequest()
		{
		}
	}
	internal class CreateUserConfigurationRequest : ExchangeRequest
	{
		public UserConfiguration UserConfiguration;
		public CreateUserConfigurationRequest()
		{
		}
	}
	/// <summary>
	/// DataType is paired with a flag; the two string ids start as null.
	/// </summary>
	internal class GetSharingFolderRequest : ExchangeRequest
	{
		public string SmtpAddress;
		public SharingDataType DataType;
		public bool DataTypeSpecified;
		public string SharedFolderId;
		public GetSharingFolderRequest()
		{
		}
	}
	internal class RefreshSharingFolderRequest : ExchangeRequest
	{
		public FolderId FolderId;
		public RefreshSharingFolderRequest()
		{
		}
	}
	internal class GetSharingMetadataRequest : ExchangeRequest
	{
		public FolderId IdOfFolderToShare;
		public string SenderSmtpAddress;
		public string[] Recipients;
		public GetSharingMetadataRequest()
		{
		}
	}
	/// <summary>
	/// Abstract base holding the mailbox shared by the add, remove, update and get delegate
	/// requests.
	/// </summary>
	internal abstract class DelegateRequestBase : ExchangeRequest
	{
		public EwsEmailAddress Mailbox;
		protected DelegateRequestBase()
		{
		}
	}
	internal class AddDelegateRequest : DelegateRequestBase
	{
		public DelegateUser[] DelegateUsers;
		public DeliverMeetingRequestsType DeliverMeetingRequests;
		public bool DeliverMeetingRequestsSpecified;
		public AddDelegateRequest()
		{
		}
	}
	internal class RemoveDelegateRequest : DelegateRequestBase
	{
		public UserId[] UserIds;
		public RemoveDelegateRequest()
		{
		}
	}
	internal class UpdateDelegateRequest : DelegateRequestBase
	{
		public DelegateUser[] DelegateUsers;
		public DeliverMeetingRequestsType DeliverMeetingRequests;
		public bool DeliverMeetingRequestsSpecified;
		public UpdateDelegateRequest()
		{
		}
	}
	/// <summary>
	/// IncludePermissions has no flag and defaults to false.
	/// </summary>
	internal class GetDelegateRequest : DelegateRequestBase
	{
		public UserId[] UserIds;
		public bool IncludePermissions;
		public GetDelegateRequest()
		{
		}
	}
	/// <summary>
	/// Converts the ids in SourceIds into the one DestinationFormat given.
	/// </summary>
	internal class ConvertIdRequest : ExchangeRequest
	{
		public AlternateIdBase[] SourceIds;
		public IdFormatType DestinationFormat;
		public ConvertIdRequest()
		{
		}
	}
	internal class SetUserOofSettingsRequest : ExchangeRequest
	{
		public EmailAddressInfo Mailbox;
		public UserOofSettings UserOofSettings;
		public SetUserOofSettingsRequest()
		{
		}
	}
	internal class GetUserOofSettingsRequest : ExchangeRequest
	{
		public EmailAddressInfo Mailbox;
		public GetUserOofSettingsRequest()
		{
		}
	}
	/// <summary>
	/// Either view options object may be left null; MailboxDataArray lists the mailboxes to query.
	/// </summary>
	internal class GetUserAvailabilityRequest : ExchangeRequest
	{
		public SerializableTimeZone TimeZone;
		public MailboxData[] MailboxDataArray;
		public FreeBusyViewOptions FreeBusyViewOptions;
		public SuggestionsViewOptions SuggestionsViewOptions;
		public GetUserAvailabilityRequest()
		{
		}
	}
	/// <summary>
	/// MaxChangesReturned has no flag and starts at 0; SyncState is a string that is null until
	/// assigned.
	/// </summary>
	internal class SyncFolderItemsRequest : ExchangeRequest
	{
		public ItemResponseShape ItemShape;
		public TargetFolderId SyncFolderId;
		public string SyncState;
		public ItemId[] Ignore;
		public int MaxChangesReturned;
		public SyncFolderItemsScopeType SyncScope;
		public bool SyncScopeSpecified;
		public SyncFolderItemsRequest()
		{
		}
	}
	/// <summary>
	/// Like SyncFolderItemsRequest but with a folder shape and no ignore list or change limit.
	/// </summary>
	internal class SyncFolderHierarchyRequest : ExchangeRequest
	{
		public FolderResponseShape FolderShape;
		public TargetFolderId SyncFolderId;
		public string SyncState;
		public SyncFolderHierarchyRequest()
		{
		}
	}
	internal class GetStreamingEventsRequest : ExchangeRequest
	{
		public string[] SubscriptionIds;
		/// <summary>
		/// Plain int with no flag, so it starts at 0.
		/// </summary>
		public int ConnectionTimeout;
		public GetStreamingEventsRequest()
		{
		}
	}
	/// <summary>
	/// Pairs one subscription id with a watermark string, the same kind of string
	/// BaseSubscriptionRequest carries.
	/// </summary>
	internal class GetEventsRequest : ExchangeRequest
	{
		public string SubscriptionId;
		public string Watermark;
		public GetEventsRequest()
		{
		}
	}
	internal class UnsubscribeRequest : ExchangeRequest
	{
		public string SubscriptionId;
		public UnsubscribeRequest()
		{
		}
	}
	/// <summary>
	/// Typed as object, so the compiler does not limit it to subscription types; a pull, push or
	/// streaming request, or any other object, can be assigned.
	/// </summary>
	internal class SubscribeRequest : ExchangeRequest
	{
		public object Subscription;
		public SubscribeRequest()
		{
		}
	}
	internal class GetMailboxPropertiesRequest : ExchangeRequest
	{
		public string[] PropertyNames;
		public EwsEmailAddress Mailbox;
		public GetMailboxPropertiesRequest()
		{
		}
	}
	internal class GetServerTimeZonesRequest : ExchangeRequest
	{
		public string[] Ids;
		public bool ReturnFullTimeZoneData;
		public bool ReturnFullTimeZoneDataSpecified;
		public GetServerTimeZonesRequest()
		{
		}
	}
	internal class ExpandDLRequest : ExchangeRequest
	{
		public EwsEmailAddress Mailbox;
		public ExpandDLRequest()
		{
		}
	}
	/// <summary>
	/// The prompt requests each carry a ConfigurationObject string alongside their prompt names or
	/// audio.
	/// </summary>
	internal class GetUMPromptRequest : ExchangeRequest
	{
		public string ConfigurationObject;
		public string PromptName;
		public GetUMPromptRequest()
		{
		}
	}
	internal class GetUMPromptNamesRequest : ExchangeRequest
	{
		public string ConfigurationObject;
		public int HoursElapsedSinceLastModified;
		public GetUMPromptNamesRequest()
		{
		}
	}
	internal class CreateUMPromptRequest : ExchangeRequest
	{
		public string ConfigurationObject;
		public string PromptName;
		public byte[] AudioData;
		public CreateUMPromptRequest()
		{
		}
	}
	internal class DeleteUMPromptsRequest : ExchangeRequest
	{
		public string ConfigurationObject;
		public string[] PromptNames;
		public DeleteUMPromptsRequest()
		{
		}
	}
	internal class GetPhoneCallInformationRequest : ExchangeRequest
	{
		public PhoneCallId PhoneCallId;
		public GetPhoneCallInformationRequest()
		{
		}
	}
	internal class DisconnectPhoneCallRequest : ExchangeRequest
	{
		public PhoneCallId PhoneCallId;
		public DisconnectPhoneCallRequest()
		{
		}
	}
	internal class PlayOnPhoneRequest : ExchangeRequest
	{
		public ItemId ItemId;
		public string DialString;
		public PlayOnPhoneRequest()
		{
		}
	}
	/// <summary>
	/// MailTipsRequested has no flag and always holds a value.
	/// </summary>
	internal class GetMailTipsRequest : ExchangeRequest
	{
		public EwsEmailAddress SendingAs;
		public EwsEmailAddress[] Recipients;
		public MailTipTypes MailTipsRequested;
		public GetMailTipsRequest()
		{
		}
	}
	internal class GetPasswordExpirationDateRequest : ExchangeRequest
	{
		public string MailboxSmtpAddress;
		public GetPasswordExpirationDateRequest()
		{
		}
	}
	/// <summary>
	/// SearchScope is the only request field in this file given a non-zero default by its
	/// constructor; ContactDataShape is paired with a flag.
	/// </summary>
	internal class ResolveNamesRequest : ExchangeRequest
	{
		public BaseFolderId[] ParentFolderIds;
		public string UnresolvedEntry;
		public bool ReturnFullContactData;
		public ResolveNamesSearchScopeType SearchScope;
		public DefaultShapeNamesType ContactDataShape;
		public bool ContactDataShapeSpecified;
		public ResolveNamesRequest()
		{
			// Without this line the enum field would hold its zero value; with it a new request
			// starts with ActiveDirectoryContacts unless the caller changes it.
			this.SearchScope = ResolveNamesSearchScopeType.ActiveDirectoryContacts;
		}
	}
	internal class GetClientAccessTokenRequest : ExchangeRequest
	{
		public TokenRequest[] TokenRequests;
		public GetClientAccessTokenRequest()
		{
		}
	}
	/// <summary>
	/// Shares the Targets array shape with ReleaseItemContentRequest, adding a response shape.
	/// </summary>
	internal class GetItemContentRequest : ExchangeRequest
	{
		public ContentResponseShape ResponseShape;
		public RequestAttachmentId[] Targets;
		public GetItemContentRequest()
		{
		}
	}
	internal class ReleaseItemContentRequest : ExchangeRequest
	{
		public RequestAttachmentId[] Targets;
		public ReleaseItemContentRequest()
		{
		}
	}
	/// <summary>
	/// Attaches the Attachments array to the single item named by ParentItemId.
	/// </summary>
	internal class CreateAttachmentRequest : ExchangeRequest
	{
		public ItemId ParentItemId;
		public EwsAttachment[] Attachments;
		public CreateAttachmentRequest()
		{
		}
	}
	internal class GetUserSettingsRequest : ExchangeRequest
	{
		public string[] Properties;
		public string Identity;
		public GetUserSettingsRequest()
		{
		}
	}
	internal class GetUserUnifiedGroupsRequest : ExchangeRequest
	{
		public string UserSmtpAddress;
		public GetUserUnifiedGroupsRequest()
		{
		}
	}
	/// <summary>
	/// Carries both an association and the master mailbox description.
	/// </summary>
	internal class UpdateMailboxAssociationRequest : ExchangeRequest
	{
		public MailboxAssociation Association;
		public MasterMailbox Master;
		public UpdateMailboxAssociationRequest()
		{
		}
	}
	internal class UpdateGroupMailboxRequest : ExchangeRequest
	{
		public ItemId GroupId;
		public EwsEmailAddress EmailAddress;
		public UpdateGroupMailboxRequest()
		{
		}
	}
	/// <summary>
	/// Has two separate Restriction fields, one in Restriction and one in AggregationRestriction,
	/// and pages with an IndexedPageView.
	/// </summary>
	internal class FindPeopleRequest : ExchangeRequest
	{
		public PersonaResponseShape PersonaShape;
		public IndexedPageView IndexedPageItemView;
		public Restriction Restriction;
		public Restriction AggregationRestriction;
		public FieldOrder[] SortOrder;
		public TargetFolderId ParentFolderId;
		public string QueryString;
		public FindPeopleRequest()
		{
		}
	}
	internal class ApplyConversationActionRequest : ExchangeRequest
	{
		public ConversationAction[] ConversationActions;
		public ApplyConversationActionRequest()
		{
		}
	}
	/// <summary>
	/// Traversal, ViewFilter and MailboxScope each pair with a flag; Paging accepts any PagingBase
	/// view.
	/// </summary>
	internal class FindConversationRequest : ExchangeRequest
	{
		public PagingBase Paging;
		public FieldOrder[] SortOrder;
		public TargetFolderId ParentFolderId;
		public MailboxSearchLocationType MailboxScope;
		public bool MailboxScopeSpecified;
		public QueryStringOptions QueryString;
		public ConversationResponseShape ConversationShape;
		public ConversationQueryTraversalType Traversal;
		public bool TraversalSpecified;
		public ViewFilterType ViewFilter;
		public bool ViewFilterSpecified;
		public FindConversationRequest()
		{
		}
	}
	/// <summary>
	/// Traversal has no flag and always holds a value; Grouping and Paging accept any subclass of
	/// their base types.
	/// </summary>
	internal class FindItemRequest : ExchangeRequest
	{
		public ItemResponseShape ItemShape;
		public PagingBase Paging;
		public GroupByBase Grouping;
		public Restriction Restriction;
		public FieldOrder[] SortOrder;
		public BaseFolderId[] ParentFolderIds;
		public QueryStringOptions QueryString;
		public ItemQueryTraversalType Traversal;
		public FindItemRequest()
		{
		}
	}
	/// <summary>
	/// SaveItemToFolder has no flag and defaults to false; SavedItemFolderId is a separate
	/// reference.
	/// </summary>
	internal class SendItemRequest : ExchangeRequest
	{
		public BaseItemId[] ItemIds;
		public TargetFolderId SavedItemFolderId;
		public bool SaveItemToFolder;
		public SendItemRequest()
		{
		}
	}
	internal class ArchiveItemRequest : ExchangeRequest
	{
		public TargetFolderId ArchiveSourceFolderId;
		public BaseItemId[] ItemIds;
		public ArchiveItemRequest()
		{
		}
	}
	/// <summary>
	/// Not abstract; MoveItemRequest and CopyItemRequest add no members, so the runtime type alone
	/// tells a move from a copy.
	/// </summary>
	internal class MoveCopyItemRequestBase : ExchangeRequest
	{
		public TargetFolderId ToFolderId;
		public BaseItemId[] ItemIds;
		public bool ReturnNewItemIds;
		public bool ReturnNewItemIdsSpecified;
		public MoveCopyItemRequestBase()
		{
		}
	}
	internal class MoveItemRequest : MoveCopyItemRequestBase
	{
		public MoveItemRequest()
		{
		}
	}
	internal class CopyItemRequest : MoveCopyItemRequestBase
	{
		public CopyItemRequest()
		{
		}
	}
	/// <summary>
	/// DeleteType has no flag, while meeting cancellation, task occurrence and read receipt options
	/// each pair with one.
	/// </summary>
	internal class DeleteItemRequest : ExchangeRequest
	{
		public BaseItemId[] ItemIds;
		public DisposalType DeleteType;
		public CalendarItemCreateOrDeleteOperationType SendMeetingCancellations;
		public bool SendMeetingCancellationsSpecified;
		public AffectedTaskOccurrencesType AffectedTaskOccurrences;
		public bool AffectedTaskOccurrencesSpecified;
		public bool SuppressReadReceipts;
		public bool SuppressReadReceiptsSpecified;
		public DeleteItemRequest()
		{
		}
	}
	/// <summary>
	/// Carries item updates and attachments together, with an optional immutability setting paired
	/// with a flag.
	/// </summary>
	internal class UpdateItemInRecoverableItemsRequest : ExchangeRequest
	{
		public ItemId ItemId;
		public ItemChangeDescription[] Updates;
		public EwsAttachment[] Attachments;
		public bool MakeItemImmutable;
		public bool MakeItemImmutableSpecified;
		public UpdateItemInRecoverableItemsRequest()
		{
		}
	}
	/// <summary>
	/// ConflictResolution has no flag and always holds a value; the remaining value-type options
	/// pair with flags.
	/// </summary>
	internal class UpdateItemRequest : ExchangeRequest
	{
		public TargetFolderId SavedItemFolderId;
		public ItemChange[] ItemChanges;
		public ConflictResolutionType ConflictResolution;
		public MessageDispositionType MessageDisposition;
		public bool MessageDispositionSpecified;
		public CalendarItemUpdateOperationType SendMeetingInvitationsOrCancellations;
		public bool SendMeetingInvitationsOrCancellationsSpecified;
		public bool SuppressReadReceipts;
		public bool SuppressReadReceiptsSpecified;
		public UpdateItemRequest()
		{
		}
	}
	/// <summary>
	/// Items is held as an ArrayOfItems object instead of a plain array.
	/// </summary>
	internal class CreateItemRequest : ExchangeRequest
	{
		public TargetFolderId SavedItemFolderId;
		public ArrayOfItems Items;
		public MessageDispositionType MessageDisposition;
		public bool MessageDispositionSpecified;
		public CalendarItemCreateOrDeleteOperationType SendMeetingInvitations;
		public bool SendMeetingInvitationsSpecified;
		public CreateItemRequest()
		{
		}
	}
	internal class GetItemRequest : ExchangeRequest
	{
		public ItemResponseShape ItemShape;
		public BaseItemId[] ItemIds;
		public GetItemRequest()
		{
		}
	}
	internal class CreateFolderRequest : ExchangeRequest
	{
		public TargetFolderId ParentFolderId;
		public BaseFolder[] Folders;
		public CreateFolderRequest()
		{
		}
	}
	internal class UpdateFolderRequest : ExchangeRequest
	{
		public FolderChange[] FolderChanges;
		public UpdateFolderRequest()
		{
		}
	}
	/// <summary>
	/// Not abstract; MoveFolderRequest and CopyFolderRequest add nothing, so the runtime type alone
	/// separates move from copy.
	/// </summary>
	internal class MoveCopyFolderRequestBase : ExchangeRequest
	{
		public TargetFolderId ToFolderId;
		public BaseFolderId[] FolderIds;
		public MoveCopyFolderRequestBase()
		{
		}
	}
	internal class MoveFolderRequest : MoveCopyFolderRequestBase
	{
		public MoveFolderRequest()
		{
		}
	}
	internal class CopyFolderRequest : MoveCopyFolderRequestBase
	{
		public CopyFolderRequest()
		{
		}
	}
	/// <summary>
	/// DeleteSubFolders has no flag and defaults to false.
	/// </summary>
	internal class EmptyFolderRequest : ExchangeRequest
	{
		public BaseFolderId[] FolderIds;
		public DisposalType DeleteType;
		public bool DeleteSubFolders;
		public EmptyFolderRequest()
		{
		}
	}
	internal class DeleteFolderRequest : ExchangeRequest
	{
		public BaseFolderId[] FolderIds;
		public DisposalType DeleteType;
		public DeleteFolderRequest()
		{
		}
	}
	/// <summary>
	/// Traversal has no flag; Paging accepts any PagingBase view.
	/// </summary>
	internal class FindFolderRequest : ExchangeRequest
	{
		public FolderResponseShape FolderShape;
		public PagingBase Paging;
		public Restriction Restriction;
		public BaseFolderId[] ParentFolderIds;
		public FolderQueryTraversalType Traversal;
		public FindFolderRequest()
		{
		}
	}
	internal class CreateFolderPathRequest : ExchangeRequest
	{
		public TargetFolderId ParentFolderId;
		public BaseFolder[] RelativeFolderPath;
		public CreateFolderPathRequest()
		{
		}
	}
	internal class GetItemsByIdRequest : ExchangeRequest
	{
		public ItemId[] ItemIds;
		public GetItemsByIdRequest()
		{
		}
	}
	/// <summary>
	/// Each UploadItem carries its own parent folder, item id and data bytes.
	/// </summary>
	internal class UploadItemsRequest : ExchangeRequest
	{
		public UploadItem[] Items;
		public UploadItemsRequest()
		{
		}
	}
	internal class GetFolderRequest : ExchangeRequest
	{
		public FolderResponseShape FolderShape;
		public BaseFolderId[] FolderIds;
		public GetFolderRequest()
		{
		}
	}
	/// <summary>
	/// Single-string wrapper; the same shape is used for the SID, primary SMTP and SMTP address
	/// wrappers that follow.
	/// </summary>
	internal class PrincipalNameValue
	{
		public PrincipalNameValue()
		{
		}
		public string Value;
	}
	internal class SidValue
	{
		public SidValue()
		{
		}
		public string Value;
	}
	internal class PrimarySmtpAddressValue
	{
		public PrimarySmtpAddressValue()
		{
		}
		public string Value;
	}
	internal class SmtpAddressValue
	{
		public SmtpAddressValue()
		{
		}
		public string Value;
	}
	/// <summary>
	/// Item is typed as object, so it can hold one of the four value wrappers above or anything
	/// else assigned to it.
	/// </summary>
	internal class ConnectingSid
	{
		public ConnectingSid()
		{
		}
		public object Item;
	}
	/// <summary>
	/// Each of the four version numbers pairs with a flag; Version is a string without one.
	/// </summary>
	internal class ServerVersionInfoHeader : SoapHeader
	{
		public ServerVersionInfoHeader()
		{
		}
		public int MajorVersion;
		public bool MajorVersionSpecified;
		public int MinorVersion;
		public bool MinorVersionSpecified;
		public int MajorBuildNumber;
		public bool MajorBuildNumberSpecified;
		public int MinorBuildNumber;
		public bool MinorBuildNumberSpecified;
		public string Version;
	}
	/// <summary>
	/// AnyAttributes holds extra XML attributes alongside the time zone definition.
	/// </summary>
	internal class TimeZoneContextHeader : SoapHeader
	{
		public TimeZoneContextHeader()
		{
		}
		public System.Xml.XmlAttribute[] AnyAttributes;
		public TimeZoneDefinition TimeZoneDefinition;
	}
	/// <summary>
	/// Carries the connecting identity in a ConnectingSid plus any extra XML attributes.
	/// </summary>
	internal class ExchangeImpersonationHeader : SoapHeader
	{
		public ExchangeImpersonationHeader()
		{
		}
		public System.Xml.XmlAttribute[] AnyAttributes;
		public ConnectingSid ConnectingSid;
	}
	internal class RequestServerVersionHeader : SoapHeader
	{
		public RequestServerVersionHeader()
		{
			// Gives every new header Exchange2013_SP1 as its Version; without this line the enum
			// field would hold its zero value.
			this.Version = ExchangeVersionType.Exchange2013_SP1;
		}
		public System.Xml.XmlAttribute[] AnyAttributes;
		public ExchangeVersionType Version;
	}
	/// <summary>
	/// Two independent role lists, each null until assigned.
	/// </summary>
	internal class ManagementRoleHeader : SoapHeader
	{
		public ManagementRoleHeader()
		{
		}
		public string[] UserRoles;
		public string[] ApplicationRoles;
	}
	/// <summary>
	/// Holds a single list of strings, null until assigned.
	/// </summary>
	internal class StringListHeader : SoapHeader
	{
		public StringListHeader()
		{
		}
		public string[] Values;
	}
}
