using System;

namespace Rebex.Exchange
{
	/// <summary>
	/// Parses the text of an EWS schema enumeration: the value names, case-sensitive, as the schema writes them.
	/// </summary>
	internal static class EnumText
	{
		public static T Parse<T>(string value) where T : struct
		{
			T result;
			if (!string.IsNullOrEmpty(value) && !char.IsDigit(value[0]) && value[0] != '-' && Enum.TryParse(value, false, out result) && Enum.IsDefined(typeof(T), result))
				return result;
			throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type '{1}'.", value, typeof(T).Name));
		}
	}

	/// <summary>
	/// Parses DayOfWeekIndexType text.
	/// </summary>
	internal static class DayOfWeekIndexTypeTextParser
	{
		public static DayOfWeekIndexType Parse(string value)
		{
			return EnumText.Parse<DayOfWeekIndexType>(value);
		}
	}

	/// <summary>
	/// Parses SearchResultType text.
	/// </summary>
	internal static class SearchResultTypeTextParser
	{
		public static SearchResultType Parse(string value)
		{
			return EnumText.Parse<SearchResultType>(value);
		}
	}

	/// <summary>
	/// Parses ViewFilterType text.
	/// </summary>
	internal static class ViewFilterTypeTextParser
	{
		public static ViewFilterType Parse(string value)
		{
			return EnumText.Parse<ViewFilterType>(value);
		}
	}

	/// <summary>
	/// Parses FlagStatusType text.
	/// </summary>
	internal static class FlagStatusTypeTextParser
	{
		public static FlagStatusType Parse(string value)
		{
			return EnumText.Parse<FlagStatusType>(value);
		}
	}

	/// <summary>
	/// Parses AggregateType text.
	/// </summary>
	internal static class AggregateTypeTextParser
	{
		public static AggregateType Parse(string value)
		{
			return EnumText.Parse<AggregateType>(value);
		}
	}

	/// <summary>
	/// Parses CalendarItemTypeType text.
	/// </summary>
	internal static class CalendarItemTypeTypeTextParser
	{
		public static CalendarItemTypeType Parse(string value)
		{
			return EnumText.Parse<CalendarItemTypeType>(value);
		}
	}

	/// <summary>
	/// Parses LegacyFreeBusyType text.
	/// </summary>
	internal static class LegacyFreeBusyTypeTextParser
	{
		public static LegacyFreeBusyType Parse(string value)
		{
			return EnumText.Parse<LegacyFreeBusyType>(value);
		}
	}

	/// <summary>
	/// Parses IconIndexType text.
	/// </summary>
	internal static class IconIndexTypeTextParser
	{
		public static IconIndexType Parse(string value)
		{
			return EnumText.Parse<IconIndexType>(value);
		}
	}

	/// <summary>
	/// Parses ContactSourceType text.
	/// </summary>
	internal static class ESC
	{
		public static ContactSourceType Parse(string value)
		{
			return EnumText.Parse<ContactSourceType>(value);
		}
	}

	/// <summary>
	/// Parses EmailPositionType text.
	/// </summary>
	internal static class EmailPositionTypeTextParser
	{
		public static EmailPositionType Parse(string value)
		{
			return EnumText.Parse<EmailPositionType>(value);
		}
	}

	/// <summary>
	/// Parses SuggestionQuality text.
	/// </summary>
	internal static class SuggestionQualityTextParser
	{
		public static SuggestionQuality Parse(string value)
		{
			return EnumText.Parse<SuggestionQuality>(value);
		}
	}

	/// <summary>
	/// Parses ImportanceChoicesType text.
	/// </summary>
	internal static class ImportanceChoicesTypeTextParser
	{
		public static ImportanceChoicesType Parse(string value)
		{
			return EnumText.Parse<ImportanceChoicesType>(value);
		}
	}

	/// <summary>
	/// Parses SearchPageDirectionType text.
	/// </summary>
	internal static class SearchPageDirectionTypeTextParser
	{
		public static SearchPageDirectionType Parse(string value)
		{
			return EnumText.Parse<SearchPageDirectionType>(value);
		}
	}

	/// <summary>
	/// Parses PresentersType text.
	/// </summary>
	internal static class PresentersTypeTextParser
	{
		public static PresentersType Parse(string value)
		{
			return EnumText.Parse<PresentersType>(value);
		}
	}

	/// <summary>
	/// Parses OofState text.
	/// </summary>
	internal static class OofStateTextParser
	{
		public static OofState Parse(string value)
		{
			return EnumText.Parse<OofState>(value);
		}
	}

	/// <summary>
	/// Parses SensitivityChoicesType text.
	/// </summary>
	internal static class SensitivityChoicesTypeTextParser
	{
		public static SensitivityChoicesType Parse(string value)
		{
			return EnumText.Parse<SensitivityChoicesType>(value);
		}
	}

	/// <summary>
	/// Parses AffectedTaskOccurrencesType text.
	/// </summary>
	internal static class AffectedTaskOccurrencesTypeTextParser
	{
		public static AffectedTaskOccurrencesType Parse(string value)
		{
			return EnumText.Parse<AffectedTaskOccurrencesType>(value);
		}
	}

	/// <summary>
	/// Parses PredictedActionReasonType text.
	/// </summary>
	internal static class PredictedActionReasonTypeTextParser
	{
		public static PredictedActionReasonType Parse(string value)
		{
			return EnumText.Parse<PredictedActionReasonType>(value);
		}
	}

	/// <summary>
	/// Parses ExchangeVersionType text.
	/// </summary>
	internal static class ExchangeVersionTypeTextParser
	{
		public static ExchangeVersionType Parse(string value)
		{
			return EnumText.Parse<ExchangeVersionType>(value);
		}
	}

	/// <summary>
	/// Parses ConversationNodeSortOrder text.
	/// </summary>
	internal static class ConversationNodeSortOrderTextParser
	{
		public static ConversationNodeSortOrder Parse(string value)
		{
			return EnumText.Parse<ConversationNodeSortOrder>(value);
		}
	}

	/// <summary>
	/// Parses OnlineMeetingAccessLevelType text.
	/// </summary>
	internal static class OnlineMeetingAccessLevelTypeTextParser
	{
		public static OnlineMeetingAccessLevelType Parse(string value)
		{
			return EnumText.Parse<OnlineMeetingAccessLevelType>(value);
		}
	}

	/// <summary>
	/// Parses LobbyBypassType text.
	/// </summary>
	internal static class LobbyBypassTypeTextParser
	{
		public static LobbyBypassType Parse(string value)
		{
			return EnumText.Parse<LobbyBypassType>(value);
		}
	}

	/// <summary>
	/// Parses ClientAccessTokenTypeType text.
	/// </summary>
	internal static class ClientAccessTokenTypeTypeTextParser
	{
		public static ClientAccessTokenTypeType Parse(string value)
		{
			return EnumText.Parse<ClientAccessTokenTypeType>(value);
		}
	}

	/// <summary>
	/// Parses RetentionActionType text.
	/// </summary>
	internal static class RetentionActionTypeTextParser
	{
		public static RetentionActionType Parse(string value)
		{
			return EnumText.Parse<RetentionActionType>(value);
		}
	}

	/// <summary>
	/// Parses ExternalAudience text.
	/// </summary>
	internal static class ExternalAudienceTextParser
	{
		public static ExternalAudience Parse(string value)
		{
			return EnumText.Parse<ExternalAudience>(value);
		}
	}

	/// <summary>
	/// Parses BodyTypeType text.
	/// </summary>
	internal static class BodyTypeTypeTextParser
	{
		public static BodyTypeType Parse(string value)
		{
			return EnumText.Parse<BodyTypeType>(value);
		}
	}

	/// <summary>
	/// Parses StandardGroupByType text.
	/// </summary>
	internal static class StandardGroupByTypeTextParser
	{
		public static StandardGroupByType Parse(string value)
		{
			return EnumText.Parse<StandardGroupByType>(value);
		}
	}

	/// <summary>
	/// Parses ResponseTypeType text.
	/// </summary>
	internal static class ResponseTypeTypeTextParser
	{
		public static ResponseTypeType Parse(string value)
		{
			return EnumText.Parse<ResponseTypeType>(value);
		}
	}

	/// <summary>
	/// Parses ItemIndexErrorType text.
	/// </summary>
	internal static class ItemIndexErrorTypeTextParser
	{
		public static ItemIndexErrorType Parse(string value)
		{
			return EnumText.Parse<ItemIndexErrorType>(value);
		}
	}

	/// <summary>
	/// Parses MonthNamesType text.
	/// </summary>
	internal static class MonthNamesTypeTextParser
	{
		public static MonthNamesType Parse(string value)
		{
			return EnumText.Parse<MonthNamesType>(value);
		}
	}

	/// <summary>
	/// Parses SharingDataType text.
	/// </summary>
	internal static class SharingDataTypeTextParser
	{
		public static SharingDataType Parse(string value)
		{
			return EnumText.Parse<SharingDataType>(value);
		}
	}

	/// <summary>
	/// Parses MeetingRequestTypeType text.
	/// </summary>
	internal static class MeetingRequestTypeTypeTextParser
	{
		public static MeetingRequestTypeType Parse(string value)
		{
			return EnumText.Parse<MeetingRequestTypeType>(value);
		}
	}

	/// <summary>
	/// Parses TaskDelegateStateType text.
	/// </summary>
	internal static class TaskDelegateStateTypeTextParser
	{
		public static TaskDelegateStateType Parse(string value)
		{
			return EnumText.Parse<TaskDelegateStateType>(value);
		}
	}

	/// <summary>
	/// Parses ElcFolderType text.
	/// </summary>
	internal static class ElcFolderTypeTextParser
	{
		public static ElcFolderType Parse(string value)
		{
			return EnumText.Parse<ElcFolderType>(value);
		}
	}

	/// <summary>
	/// Parses TaskStatusType text.
	/// </summary>
	internal static class TaskStatusTypeTextParser
	{
		public static TaskStatusType Parse(string value)
		{
			return EnumText.Parse<TaskStatusType>(value);
		}
	}

	/// <summary>
	/// Parses ClientIntentMeetingInquiryActionType text.
	/// </summary>
	internal static class ClientIntentMeetingInquiryActionTypeTextParser
	{
		public static ClientIntentMeetingInquiryActionType Parse(string value)
		{
			return EnumText.Parse<ClientIntentMeetingInquiryActionType>(value);
		}
	}

	/// <summary>
	/// Parses FileAsMappingType text.
	/// </summary>
	internal static class FileAsMappingTypeTextParser
	{
		public static FileAsMappingType Parse(string value)
		{
			return EnumText.Parse<FileAsMappingType>(value);
		}
	}

	/// <summary>
	/// Parses PhysicalAddressIndexType text.
	/// </summary>
	internal static class PhysicalAddressIndexTypeTextParser
	{
		public static PhysicalAddressIndexType Parse(string value)
		{
			return EnumText.Parse<PhysicalAddressIndexType>(value);
		}
	}

	/// <summary>
	/// Parses PredictedMessageActionType text.
	/// </summary>
	internal static class PredictedMessageActionTypeTextParser
	{
		public static PredictedMessageActionType Parse(string value)
		{
			return EnumText.Parse<PredictedMessageActionType>(value);
		}
	}
	/// <summary>
	/// Parses DictionaryURIType text.
	/// </summary>
	internal static class DictionaryURITypeTextParser
	{
		public static DictionaryURIType Parse(string value)
		{
			return EnumText.Parse<DictionaryURIType>(value);
		}
	}

	/// <summary>
	/// Parses MapiPropertyTypeType text.
	/// </summary>
	internal static class GEC
	{
		public static MapiPropertyTypeType Parse(string value)
		{
			return EnumText.Parse<MapiPropertyTypeType>(value);
		}
	}

	/// <summary>
	/// Parses EmailAddressKeyType text.
	/// </summary>
	internal static class EmailAddressKeyTypeTextParser
	{
		public static EmailAddressKeyType Parse(string value)
		{
			return EnumText.Parse<EmailAddressKeyType>(value);
		}
	}

	/// <summary>
	/// Parses MapiPropertyTypeType text.
	/// </summary>
	internal static class MapiPropertyTypeTypeTextParser
	{
		public static MapiPropertyTypeType Parse(string value)
		{
			return EnumText.Parse<MapiPropertyTypeType>(value);
		}
	}

	/// <summary>
	/// Parses PhysicalAddressKeyType text.
	/// </summary>
	internal static class PhysicalAddressKeyTypeTextParser
	{
		public static PhysicalAddressKeyType Parse(string value)
		{
			return EnumText.Parse<PhysicalAddressKeyType>(value);
		}
	}

	/// <summary>
	/// Parses UnindexedFieldURIType text.
	/// </summary>
	internal static class UnindexedFieldURITypeTextParser
	{
		public static UnindexedFieldURIType Parse(string value)
		{
			return EnumText.Parse<UnindexedFieldURIType>(value);
		}
	}

	/// <summary>
	/// Parses PhoneNumberKeyType text.
	/// </summary>
	internal static class PhoneNumberKeyTypeTextParser
	{
		public static PhoneNumberKeyType Parse(string value)
		{
			return EnumText.Parse<PhoneNumberKeyType>(value);
		}
	}

	/// <summary>
	/// Parses UnindexedFieldURIType text ("item:Subject"), through UnindexedFieldUriParser.
	/// </summary>
	internal static class SEC
	{
		public static UnindexedFieldURIType Parse(string value)
		{
			return UnindexedFieldUriParser.ParseUnindexedFieldUri(value);
		}
	}

	/// <summary>
	/// Parses ImAddressKeyType text.
	/// </summary>
	internal static class ImAddressKeyTypeTextParser
	{
		public static ImAddressKeyType Parse(string value)
		{
			return EnumText.Parse<ImAddressKeyType>(value);
		}
	}

	/// <summary>
	/// Parses DayOfWeekType text.
	/// </summary>
	internal static class DayOfWeekTypeTextParser
	{
		public static DayOfWeekType Parse(string value)
		{
			return EnumText.Parse<DayOfWeekType>(value);
		}
	}

	/// <summary>
	/// Parses RuleFieldURIType text.
	/// </summary>
	internal static class RuleFieldURITypeTextParser
	{
		public static RuleFieldURIType Parse(string value)
		{
			return EnumText.Parse<RuleFieldURIType>(value);
		}
	}

	/// <summary>
	/// Parses MailboxTypeType text.
	/// </summary>
	internal static class MailboxTypeTypeTextParser
	{
		public static MailboxTypeType Parse(string value)
		{
			return EnumText.Parse<MailboxTypeType>(value);
		}
	}
	/// <summary>
	/// Parses TransitionTargetKindType text.
	/// </summary>
	internal static class TransitionTargetKindTypeTextParser
	{
		public static TransitionTargetKindType Parse(string value)
		{
			return EnumText.Parse<TransitionTargetKindType>(value);
		}
	}

	/// <summary>
	/// Parses HoldStatusType text.
	/// </summary>
	internal static class HoldStatusTypeTextParser
	{
		public static HoldStatusType Parse(string value)
		{
			return EnumText.Parse<HoldStatusType>(value);
		}
	}
	/// <summary>
	/// Parses MemberStatusType text.
	/// </summary>
	internal static class MemberStatusTypeTextParser
	{
		public static MemberStatusType Parse(string value)
		{
			return EnumText.Parse<MemberStatusType>(value);
		}
	}
	/// <summary>
	/// Parses MailboxSearchLocationType text.
	/// </summary>
	internal static class MailboxSearchLocationTypeTextParser
	{
		public static MailboxSearchLocationType Parse(string value)
		{
			return EnumText.Parse<MailboxSearchLocationType>(value);
		}
	}
	/// <summary>
	/// Parses SendPromptType text.
	/// </summary>
	internal static class SendPromptTypeTextParser
	{
		public static SendPromptType Parse(string value)
		{
			return EnumText.Parse<SendPromptType>(value);
		}
	}
	/// <summary>
	/// Parses DisposalType text.
	/// </summary>
	internal static class DisposalTypeTextParser
	{
		public static DisposalType Parse(string value)
		{
			return EnumText.Parse<DisposalType>(value);
		}
	}
}
