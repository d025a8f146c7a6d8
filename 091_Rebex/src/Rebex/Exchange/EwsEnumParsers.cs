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
	internal static class ASC
	{
		public static DayOfWeekIndexType D(string value)
		{
			return EnumText.Parse<DayOfWeekIndexType>(value);
		}
	}

	/// <summary>
	/// Parses SearchResultType text.
	/// </summary>
	internal static class AVC
	{
		public static SearchResultType D(string value)
		{
			return EnumText.Parse<SearchResultType>(value);
		}
	}

	/// <summary>
	/// Parses ViewFilterType text.
	/// </summary>
	internal static class BHC
	{
		public static ViewFilterType D(string value)
		{
			return EnumText.Parse<ViewFilterType>(value);
		}
	}

	/// <summary>
	/// Parses FlagStatusType text.
	/// </summary>
	internal static class BSC
	{
		public static FlagStatusType D(string value)
		{
			return EnumText.Parse<FlagStatusType>(value);
		}
	}

	/// <summary>
	/// Parses AggregateType text.
	/// </summary>
	internal static class CHC
	{
		public static AggregateType D(string value)
		{
			return EnumText.Parse<AggregateType>(value);
		}
	}

	/// <summary>
	/// Parses CalendarItemTypeType text.
	/// </summary>
	internal static class CSC
	{
		public static CalendarItemTypeType D(string value)
		{
			return EnumText.Parse<CalendarItemTypeType>(value);
		}
	}

	/// <summary>
	/// Parses LegacyFreeBusyType text.
	/// </summary>
	internal static class DSC
	{
		public static LegacyFreeBusyType D(string value)
		{
			return EnumText.Parse<LegacyFreeBusyType>(value);
		}
	}

	/// <summary>
	/// Parses IconIndexType text.
	/// </summary>
	internal static class DVC
	{
		public static IconIndexType D(string value)
		{
			return EnumText.Parse<IconIndexType>(value);
		}
	}

	/// <summary>
	/// Parses ContactSourceType text.
	/// </summary>
	internal static class ESC
	{
		public static ContactSourceType D(string value)
		{
			return EnumText.Parse<ContactSourceType>(value);
		}
	}

	/// <summary>
	/// Parses EmailPositionType text.
	/// </summary>
	internal static class FSC
	{
		public static EmailPositionType D(string value)
		{
			return EnumText.Parse<EmailPositionType>(value);
		}
	}

	/// <summary>
	/// Parses SuggestionQuality text.
	/// </summary>
	internal static class GZC
	{
		public static SuggestionQuality D(string value)
		{
			return EnumText.Parse<SuggestionQuality>(value);
		}
	}

	/// <summary>
	/// Parses ImportanceChoicesType text.
	/// </summary>
	internal static class ISC
	{
		public static ImportanceChoicesType D(string value)
		{
			return EnumText.Parse<ImportanceChoicesType>(value);
		}
	}

	/// <summary>
	/// Parses SearchPageDirectionType text.
	/// </summary>
	internal static class KHC
	{
		public static SearchPageDirectionType D(string value)
		{
			return EnumText.Parse<SearchPageDirectionType>(value);
		}
	}

	/// <summary>
	/// Parses PresentersType text.
	/// </summary>
	internal static class KSC
	{
		public static PresentersType D(string value)
		{
			return EnumText.Parse<PresentersType>(value);
		}
	}

	/// <summary>
	/// Parses OofState text.
	/// </summary>
	internal static class KZC
	{
		public static OofState D(string value)
		{
			return EnumText.Parse<OofState>(value);
		}
	}

	/// <summary>
	/// Parses SensitivityChoicesType text.
	/// </summary>
	internal static class MEC
	{
		public static SensitivityChoicesType D(string value)
		{
			return EnumText.Parse<SensitivityChoicesType>(value);
		}
	}

	/// <summary>
	/// Parses AffectedTaskOccurrencesType text.
	/// </summary>
	internal static class MHC
	{
		public static AffectedTaskOccurrencesType D(string value)
		{
			return EnumText.Parse<AffectedTaskOccurrencesType>(value);
		}
	}

	/// <summary>
	/// Parses PredictedActionReasonType text.
	/// </summary>
	internal static class MSC
	{
		public static PredictedActionReasonType D(string value)
		{
			return EnumText.Parse<PredictedActionReasonType>(value);
		}
	}

	/// <summary>
	/// Parses ExchangeVersionType text.
	/// </summary>
	internal static class OPC
	{
		public static ExchangeVersionType D(string value)
		{
			return EnumText.Parse<ExchangeVersionType>(value);
		}
	}

	/// <summary>
	/// Parses ConversationNodeSortOrder text.
	/// </summary>
	internal static class QHC
	{
		public static ConversationNodeSortOrder D(string value)
		{
			return EnumText.Parse<ConversationNodeSortOrder>(value);
		}
	}

	/// <summary>
	/// Parses OnlineMeetingAccessLevelType text.
	/// </summary>
	internal static class QSC
	{
		public static OnlineMeetingAccessLevelType D(string value)
		{
			return EnumText.Parse<OnlineMeetingAccessLevelType>(value);
		}
	}

	/// <summary>
	/// Parses LobbyBypassType text.
	/// </summary>
	internal static class RSC
	{
		public static LobbyBypassType D(string value)
		{
			return EnumText.Parse<LobbyBypassType>(value);
		}
	}

	/// <summary>
	/// Parses ClientAccessTokenTypeType text.
	/// </summary>
	internal static class RZC
	{
		public static ClientAccessTokenTypeType D(string value)
		{
			return EnumText.Parse<ClientAccessTokenTypeType>(value);
		}
	}

	/// <summary>
	/// Parses RetentionActionType text.
	/// </summary>
	internal static class UEC
	{
		public static RetentionActionType D(string value)
		{
			return EnumText.Parse<RetentionActionType>(value);
		}
	}

	/// <summary>
	/// Parses ExternalAudience text.
	/// </summary>
	internal static class UZC
	{
		public static ExternalAudience D(string value)
		{
			return EnumText.Parse<ExternalAudience>(value);
		}
	}

	/// <summary>
	/// Parses BodyTypeType text.
	/// </summary>
	internal static class VEC
	{
		public static BodyTypeType D(string value)
		{
			return EnumText.Parse<BodyTypeType>(value);
		}
	}

	/// <summary>
	/// Parses StandardGroupByType text.
	/// </summary>
	internal static class WHC
	{
		public static StandardGroupByType D(string value)
		{
			return EnumText.Parse<StandardGroupByType>(value);
		}
	}

	/// <summary>
	/// Parses ResponseTypeType text.
	/// </summary>
	internal static class WSC
	{
		public static ResponseTypeType D(string value)
		{
			return EnumText.Parse<ResponseTypeType>(value);
		}
	}

	/// <summary>
	/// Parses ItemIndexErrorType text.
	/// </summary>
	internal static class WVC
	{
		public static ItemIndexErrorType D(string value)
		{
			return EnumText.Parse<ItemIndexErrorType>(value);
		}
	}

	/// <summary>
	/// Parses MonthNamesType text.
	/// </summary>
	internal static class YSC
	{
		public static MonthNamesType D(string value)
		{
			return EnumText.Parse<MonthNamesType>(value);
		}
	}

	/// <summary>
	/// Parses SharingDataType text.
	/// </summary>
	internal static class ZHC
	{
		public static SharingDataType D(string value)
		{
			return EnumText.Parse<SharingDataType>(value);
		}
	}

	/// <summary>
	/// Parses MeetingRequestTypeType text.
	/// </summary>
	internal static class ZSC
	{
		public static MeetingRequestTypeType D(string value)
		{
			return EnumText.Parse<MeetingRequestTypeType>(value);
		}
	}

	/// <summary>
	/// Parses TaskDelegateStateType text.
	/// </summary>
	internal static class HSC
	{
		public static TaskDelegateStateType D(string value)
		{
			return EnumText.Parse<TaskDelegateStateType>(value);
		}
	}

	/// <summary>
	/// Parses ElcFolderType text.
	/// </summary>
	internal static class KEC
	{
		public static ElcFolderType D(string value)
		{
			return EnumText.Parse<ElcFolderType>(value);
		}
	}

	/// <summary>
	/// Parses TaskStatusType text.
	/// </summary>
	internal static class PSC
	{
		public static TaskStatusType D(string value)
		{
			return EnumText.Parse<TaskStatusType>(value);
		}
	}

	/// <summary>
	/// Parses ClientIntentMeetingInquiryActionType text.
	/// </summary>
	internal static class QEC
	{
		public static ClientIntentMeetingInquiryActionType D(string value)
		{
			return EnumText.Parse<ClientIntentMeetingInquiryActionType>(value);
		}
	}

	/// <summary>
	/// Parses FileAsMappingType text.
	/// </summary>
	internal static class USC
	{
		public static FileAsMappingType D(string value)
		{
			return EnumText.Parse<FileAsMappingType>(value);
		}
	}

	/// <summary>
	/// Parses PhysicalAddressIndexType text.
	/// </summary>
	internal static class VSC
	{
		public static PhysicalAddressIndexType D(string value)
		{
			return EnumText.Parse<PhysicalAddressIndexType>(value);
		}
	}

	/// <summary>
	/// Parses PredictedMessageActionType text.
	/// </summary>
	internal static class XSC
	{
		public static PredictedMessageActionType D(string value)
		{
			return EnumText.Parse<PredictedMessageActionType>(value);
		}
	}
	/// <summary>
	/// Parses DictionaryURIType text.
	/// </summary>
	internal static class EEC
	{
		public static DictionaryURIType D(string value)
		{
			return EnumText.Parse<DictionaryURIType>(value);
		}
	}

	/// <summary>
	/// Parses MapiPropertyTypeType text.
	/// </summary>
	internal static class GEC
	{
		public static MapiPropertyTypeType D(string value)
		{
			return EnumText.Parse<MapiPropertyTypeType>(value);
		}
	}

	/// <summary>
	/// Parses EmailAddressKeyType text.
	/// </summary>
	internal static class GSC
	{
		public static EmailAddressKeyType D(string value)
		{
			return EnumText.Parse<EmailAddressKeyType>(value);
		}
	}

	/// <summary>
	/// Parses MapiPropertyTypeType text.
	/// </summary>
	internal static class LEC
	{
		public static MapiPropertyTypeType D(string value)
		{
			return EnumText.Parse<MapiPropertyTypeType>(value);
		}
	}

	/// <summary>
	/// Parses PhysicalAddressKeyType text.
	/// </summary>
	internal static class LSC
	{
		public static PhysicalAddressKeyType D(string value)
		{
			return EnumText.Parse<PhysicalAddressKeyType>(value);
		}
	}

	/// <summary>
	/// Parses UnindexedFieldURIType text.
	/// </summary>
	internal static class NEC
	{
		public static UnindexedFieldURIType D(string value)
		{
			return EnumText.Parse<UnindexedFieldURIType>(value);
		}
	}

	/// <summary>
	/// Parses PhoneNumberKeyType text.
	/// </summary>
	internal static class NSC
	{
		public static PhoneNumberKeyType D(string value)
		{
			return EnumText.Parse<PhoneNumberKeyType>(value);
		}
	}

	/// <summary>
	/// Parses UnindexedFieldURIType text ("item:Subject"), through UnindexedFieldUriParser.
	/// </summary>
	internal static class SEC
	{
		public static UnindexedFieldURIType D(string value)
		{
			return UnindexedFieldUriParser.ParseUnindexedFieldUri(value);
		}
	}

	/// <summary>
	/// Parses ImAddressKeyType text.
	/// </summary>
	internal static class SSC
	{
		public static ImAddressKeyType D(string value)
		{
			return EnumText.Parse<ImAddressKeyType>(value);
		}
	}

	/// <summary>
	/// Parses DayOfWeekType text.
	/// </summary>
	internal static class TSC
	{
		public static DayOfWeekType D(string value)
		{
			return EnumText.Parse<DayOfWeekType>(value);
		}
	}

	/// <summary>
	/// Parses RuleFieldURIType text.
	/// </summary>
	internal static class TVC
	{
		public static RuleFieldURIType D(string value)
		{
			return EnumText.Parse<RuleFieldURIType>(value);
		}
	}

	/// <summary>
	/// Parses MailboxTypeType text.
	/// </summary>
	internal static class ZEC
	{
		public static MailboxTypeType D(string value)
		{
			return EnumText.Parse<MailboxTypeType>(value);
		}
	}
	/// <summary>
	/// Parses TransitionTargetKindType text.
	/// </summary>
	internal static class JSC
	{
		public static TransitionTargetKindType D(string value)
		{
			return EnumText.Parse<TransitionTargetKindType>(value);
		}
	}

	/// <summary>
	/// Parses HoldStatusType text.
	/// </summary>
	internal static class YVC
	{
		public static HoldStatusType D(string value)
		{
			return EnumText.Parse<HoldStatusType>(value);
		}
	}
	/// <summary>
	/// Parses MemberStatusType text.
	/// </summary>
	internal static class CVC
	{
		public static MemberStatusType D(string value)
		{
			return EnumText.Parse<MemberStatusType>(value);
		}
	}
	/// <summary>
	/// Parses MailboxSearchLocationType text.
	/// </summary>
	internal static class OVC
	{
		public static MailboxSearchLocationType D(string value)
		{
			return EnumText.Parse<MailboxSearchLocationType>(value);
		}
	}
	/// <summary>
	/// Parses SendPromptType text.
	/// </summary>
	internal static class XEC
	{
		public static SendPromptType D(string value)
		{
			return EnumText.Parse<SendPromptType>(value);
		}
	}
	/// <summary>
	/// Parses DisposalType text.
	/// </summary>
	internal static class XZC
	{
		public static DisposalType D(string value)
		{
			return EnumText.Parse<DisposalType>(value);
		}
	}
}
