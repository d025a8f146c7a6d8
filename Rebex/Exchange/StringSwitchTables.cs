using System.Collections.Generic;

namespace Rebex.Exchange
{
	/// <summary>
	/// Holds the string-to-case tables of the enum parsers: each parser builds its table on first use.
	/// </summary>
	internal static class StringSwitchTables
	{
		public static Dictionary<string, int> UserPhotoSizeTypeValues;
		public static Dictionary<string, int> ContainmentComparisonTypeValues;
		public static Dictionary<string, int> SearchItemKindTypeValues;
		public static Dictionary<string, int> UserConfigurationDictionaryObjectTypesTypeValues;
		public static Dictionary<string, int> ItemsChoiceType4Values;
		public static Dictionary<string, int> ConversationActionTypeTypeValues;
		public static Dictionary<string, int> CompleteNameElements;
		public static Dictionary<string, int> FindMailboxStatisticsByKeywordsElements;
		public static Dictionary<string, int> RuleValidationErrorCodeTypeValues;
		public static Dictionary<string, int> CalendarPermissionLevelTypeValues;
		public static Dictionary<string, int> ExchangeVersionTypeValues;
		public static Dictionary<string, int> PermissionLevelTypeValues;
		public static Dictionary<string, int> NotificationEventTypeTypeValues;
		public static Dictionary<string, int> PathToExtendedFieldElements;
		public static Dictionary<string, int> MeetingCancellationElements;
		public static Dictionary<string, int> FindMessageTrackingReportRequestElements;
		public static Dictionary<string, int> ItemsChoiceTypeValues;
		public static Dictionary<string, int> ContactElements;
		public static Dictionary<string, int> PersonaElements;
		public static Dictionary<string, int> FlaggedForActionTypeValues;
		public static Dictionary<string, int> PhoneCallStateTypeValues;
		public static Dictionary<string, int> FindItemParentElements;
		public static Dictionary<string, int> ViewFilterTypeValues;
		public static Dictionary<string, int> MailTipTypesValues;
	}
}
