/*
 * Turns fixed sets of strings into members of fourteen enum types, with one internal parser class
 * per enum type. Each class has a static Parse method built on a single string switch. The parsers
 * share no state and need no call order, so a caller picks the parser for the enum it expects and
 * passes the raw text. Matching is exact and case-sensitive, and nothing is trimmed. Any string
 * outside a parser's case list, null included, ends in an InvalidOperationException that names the
 * rejected text and the target type. Most cases keep the string identical to the member name; the
 * rule field parser is where the two differ.
 */
using System;


namespace Rebex.Exchange
{



/// <summary>
/// Maps the six delegation-state strings to TaskDelegateStateType. "Max" is accepted like any other
/// value and returned as its own member.
/// </summary>
internal class TaskDelegateStateTypeParser
{
    public TaskDelegateStateTypeParser()
    {
    }
            /// <summary>
            /// A C# switch on a string compares each case label with ordinal equality.
            /// Parse("Owned") returns TaskDelegateStateType.Owned, while Parse("owned") or
            /// Parse("Owned ") matches no label and throws. Each case returns directly, so nothing
            /// after the switch is ever reached.
            /// </summary>
            public static TaskDelegateStateType Parse(string value)
        {

            switch (value)
            {
                // Placing default first does not change matching: C# only takes default after
                // every case label has failed. New cases can therefore go anywhere in the list.
                default:
                    // A null value also lands here, because no case label is null. The method
                    // throws rather than returning a fallback member, so the caller must be ready
                    // to handle the exception or must check the input first.
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'TaskDelegateStateType'.",value));
                case "NoMatch":
                    return TaskDelegateStateType.NoMatch;
                case "OwnNew":
                    return TaskDelegateStateType.OwnNew;
                case "Owned":
                    return TaskDelegateStateType.Owned;
                case "Accepted":
                    return TaskDelegateStateType.Accepted;
                case "Declined":
                    return TaskDelegateStateType.Declined;
                case "Max":
                    return TaskDelegateStateType.Max;
            }

        }
}


/// <summary>
/// Maps five task progress strings to TaskStatusType. Each case string is spelled exactly as the
/// member it returns.
/// </summary>
internal class TaskStatusTypeParser
{
    public TaskStatusTypeParser()
    {
    }
            /// <summary>
            /// Parse("WaitingOnOthers") returns TaskStatusType.WaitingOnOthers. "Waiting On Others"
            /// with spaces is not accepted, because the labels contain no spaces and matching is
            /// exact.
            /// </summary>
            public static TaskStatusType Parse(string value)
        {

            switch (value)
            {
                default:
                    // Unknown or differently cased text is rejected here. The message carries the
                    // original value, so a log shows exactly which string failed.
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'TaskStatusType'.",value));
                case "NotStarted":
                    return TaskStatusType.NotStarted;
                case "InProgress":
                    return TaskStatusType.InProgress;
                case "Completed":
                    return TaskStatusType.Completed;
                case "WaitingOnOthers":
                    return TaskStatusType.WaitingOnOthers;
                case "Deferred":
                    return TaskStatusType.Deferred;
            }

        }
}


/// <summary>
/// Maps the three importance strings Low, Normal and High to ImportanceChoicesType. "Normal" is
/// also a label in MemberStatusTypeParser. That causes no clash, because each switch only sees its
/// own labels.
/// </summary>
internal class ImportanceChoicesTypeParser
{
    public ImportanceChoicesTypeParser()
    {
    }
            /// <summary>
            /// With only three labels, any other level text, such as "Medium" or "HIGH", throws
            /// instead of being mapped to the nearest level.
            /// </summary>
            public static ImportanceChoicesType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ImportanceChoicesType'.",value));
                case "Low":
                    return ImportanceChoicesType.Low;
                case "Normal":
                    return ImportanceChoicesType.Normal;
                case "High":
                    return ImportanceChoicesType.High;
            }

        }
}


/// <summary>
/// Maps three follow-up flag strings to FlagStatusType.
/// </summary>
internal class FlagStatusTypeParser
{
    public FlagStatusTypeParser()
    {
    }
            /// <summary>
            /// The label is "Complete", not "Completed" as in TaskStatusTypeParser. Passing
            /// "Completed" here throws, so strings cannot be shared across these two parsers.
            /// </summary>
            public static FlagStatusType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'FlagStatusType'.",value));
                case "NotFlagged":
                    return FlagStatusType.NotFlagged;
                case "Flagged":
                    return FlagStatusType.Flagged;
                case "Complete":
                    return FlagStatusType.Complete;
            }

        }
}


/// <summary>
/// Maps four strings naming a position within a message, such as LatestReply or Signature, to
/// EmailPositionType.
/// </summary>
internal class EmailPositionTypeParser
{
    public EmailPositionTypeParser()
    {
    }
            /// <summary>
            /// Parse("Subject") returns EmailPositionType.Subject. Any other position text,
            /// including "Body", reaches the default branch and throws.
            /// </summary>
            public static EmailPositionType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'EmailPositionType'.",value));
                case "LatestReply":
                    return EmailPositionType.LatestReply;
                case "Other":
                    return EmailPositionType.Other;
                case "Subject":
                    return EmailPositionType.Subject;
                case "Signature":
                    return EmailPositionType.Signature;
            }

        }
}


/// <summary>
/// Maps strings to PredictedMessageActionType, but its switch has a single label, "None".
/// </summary>
internal class PredictedMessageActionTypeParser
{
    public PredictedMessageActionTypeParser()
    {
    }
            /// <summary>
            /// This parser returns a value only for the exact text "None". Every other input
            /// throws, so a caller that may receive other action strings must catch
            /// InvalidOperationException or check the text before calling.
            /// </summary>
            public static PredictedMessageActionType Parse(string value)
        {

            switch (value)
            {
                // The message names PredictedMessageActionType, which tells it apart from the
                // PredictedActionReasonType failure even though both parsers accept "None".
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PredictedMessageActionType'.",value));
                case "None":
                    return PredictedMessageActionType.None;
            }

        }
}


/// <summary>
/// Maps seventeen reason strings to PredictedActionReasonType. The spellings follow the member
/// names, so they must be kept in step when either side is edited.
/// </summary>
internal class PredictedActionReasonTypeParser
{
    public PredictedActionReasonTypeParser()
    {
    }
            /// <summary>
            /// Each label must match the incoming text character for character.
            /// "ActionBasedOnBasedOnBodyWords" is matched only in exactly that form, and a string
            /// that differs from it in any way falls through to the default branch.
            /// </summary>
            public static PredictedActionReasonType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PredictedActionReasonType'.",value));
                case "None":
                    return PredictedActionReasonType.None;
                // C# rejects duplicate case labels at compile time, so each reason string here
                // resolves to exactly one member.
                case "ConversationStarterIsYou":
                    return PredictedActionReasonType.ConversationStarterIsYou;
                case "OnlyRecipient":
                    return PredictedActionReasonType.OnlyRecipient;
                case "ConversationContributions":
                    return PredictedActionReasonType.ConversationContributions;
                case "MarkedImportantBySender":
                    return PredictedActionReasonType.MarkedImportantBySender;
                case "SenderIsManager":
                    return PredictedActionReasonType.SenderIsManager;
                case "SenderIsInManagementChain":
                    return PredictedActionReasonType.SenderIsInManagementChain;
                case "SenderIsDirectReport":
                    return PredictedActionReasonType.SenderIsDirectReport;
                case "ActionBasedOnSender":
                    return PredictedActionReasonType.ActionBasedOnSender;
                case "NameOnToLine":
                    return PredictedActionReasonType.NameOnToLine;
                case "NameOnCcLine":
                    return PredictedActionReasonType.NameOnCcLine;
                case "ManagerPosition":
                    return PredictedActionReasonType.ManagerPosition;
                case "ReplyToAMessageFromMe":
                    return PredictedActionReasonType.ReplyToAMessageFromMe;
                case "PreviouslyFlagged":
                    return PredictedActionReasonType.PreviouslyFlagged;
                case "ActionBasedOnRecipients":
                    return PredictedActionReasonType.ActionBasedOnRecipients;
                case "ActionBasedOnSubjectWords":
                    return PredictedActionReasonType.ActionBasedOnSubjectWords;
                case "ActionBasedOnBasedOnBodyWords":
                    return PredictedActionReasonType.ActionBasedOnBasedOnBodyWords;
            }

        }
}


/// <summary>
/// Maps thirty-five icon strings to IconIndexType. These cover mail states with encrypted, signed
/// and "Irm" variants, SMS delivery steps, appointment and meeting responses, and task icons.
/// </summary>
internal class IconIndexTypeParser
{
    public IconIndexTypeParser()
    {
    }
            /// <summary>
            /// Parse takes a name, not a number. A numeric string such as "3" matches no label and
            /// throws rather than being read as an index.
            /// </summary>
            public static IconIndexType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'IconIndexType'.",value));
                case "Default":
                    return IconIndexType.Default;
                case "PostItem":
                    return IconIndexType.PostItem;
                case "MailRead":
                    return IconIndexType.MailRead;
                case "MailUnread":
                    return IconIndexType.MailUnread;
                case "MailReplied":
                    return IconIndexType.MailReplied;
                case "MailForwarded":
                    return IconIndexType.MailForwarded;
                // Each combination of mail state and variant has its own label.
                // "MailEncryptedReplied" is a separate case and is not built from "MailEncrypted"
                // plus "MailReplied".
                case "MailEncrypted":
                    return IconIndexType.MailEncrypted;
                case "MailSmimeSigned":
                    return IconIndexType.MailSmimeSigned;
                case "MailEncryptedReplied":
                    return IconIndexType.MailEncryptedReplied;
                case "MailSmimeSignedReplied":
                    return IconIndexType.MailSmimeSignedReplied;
                case "MailEncryptedForwarded":
                    return IconIndexType.MailEncryptedForwarded;
                case "MailSmimeSignedForwarded":
                    return IconIndexType.MailSmimeSignedForwarded;
                case "MailEncryptedRead":
                    return IconIndexType.MailEncryptedRead;
                case "MailSmimeSignedRead":
                    return IconIndexType.MailSmimeSignedRead;
                case "MailIrm":
                    return IconIndexType.MailIrm;
                case "MailIrmForwarded":
                    return IconIndexType.MailIrmForwarded;
                case "MailIrmReplied":
                    return IconIndexType.MailIrmReplied;
                case "SmsSubmitted":
                    return IconIndexType.SmsSubmitted;
                case "SmsRoutedToDeliveryPoint":
                    return IconIndexType.SmsRoutedToDeliveryPoint;
                case "SmsRoutedToExternalMessagingSystem":
                    return IconIndexType.SmsRoutedToExternalMessagingSystem;
                case "SmsDelivered":
                    return IconIndexType.SmsDelivered;
                case "OutlookDefaultForContacts":
                    return IconIndexType.OutlookDefaultForContacts;
                case "AppointmentItem":
                    return IconIndexType.AppointmentItem;
                case "AppointmentRecur":
                    return IconIndexType.AppointmentRecur;
                case "AppointmentMeet":
                    return IconIndexType.AppointmentMeet;
                case "AppointmentMeetRecur":
                    return IconIndexType.AppointmentMeetRecur;
                // "AppointmentMeetNY" is matched in exactly this casing, like every other label.
                // Changing its case on either side breaks the mapping.
                case "AppointmentMeetNY":
                    return IconIndexType.AppointmentMeetNY;
                case "AppointmentMeetYes":
                    return IconIndexType.AppointmentMeetYes;
                case "AppointmentMeetNo":
                    return IconIndexType.AppointmentMeetNo;
                case "AppointmentMeetMaybe":
                    return IconIndexType.AppointmentMeetMaybe;
                case "AppointmentMeetCancel":
                    return IconIndexType.AppointmentMeetCancel;
                case "AppointmentMeetInfo":
                    return IconIndexType.AppointmentMeetInfo;
                case "TaskItem":
                    return IconIndexType.TaskItem;
                case "TaskRecur":
                    return IconIndexType.TaskRecur;
                case "TaskOwned":
                    return IconIndexType.TaskOwned;
                case "TaskDelegated":
                    return IconIndexType.TaskDelegated;
            }

        }
}


/// <summary>
/// Maps three member status strings to MemberStatusType.
/// </summary>
internal class MemberStatusTypeParser
{
    public MemberStatusTypeParser()
    {
    }
            /// <summary>
            /// "Unrecognized" is an ordinary label and returns MemberStatusType.Unrecognized. It
            /// does not act as a catch-all: any unlisted string still throws from the default
            /// branch.
            /// </summary>
            public static MemberStatusType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MemberStatusType'.",value));
                case "Unrecognized":
                    return MemberStatusType.Unrecognized;
                case "Normal":
                    return MemberStatusType.Normal;
                case "Demoted":
                    return MemberStatusType.Demoted;
            }

        }
}


/// <summary>
/// Maps eight indexing error strings to ItemIndexErrorType. "None" is one of them, so a present but
/// empty error state parses to a member instead of throwing.
/// </summary>
internal class ItemIndexErrorTypeParser
{
    public ItemIndexErrorTypeParser()
    {
    }
            /// <summary>
            /// Parse("Timeout") returns ItemIndexErrorType.Timeout. An error name not listed here
            /// makes parsing fail with InvalidOperationException rather than being reported as
            /// GenericError.
            /// </summary>
            public static ItemIndexErrorType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemIndexErrorType'.",value));
                case "None":
                    return ItemIndexErrorType.None;
                case "GenericError":
                    return ItemIndexErrorType.GenericError;
                case "Timeout":
                    return ItemIndexErrorType.Timeout;
                case "StaleEvent":
                    return ItemIndexErrorType.StaleEvent;
                case "MailboxOffline":
                    return ItemIndexErrorType.MailboxOffline;
                case "AttachmentLimitReached":
                    return ItemIndexErrorType.AttachmentLimitReached;
                case "MarsWriterTruncation":
                    return ItemIndexErrorType.MarsWriterTruncation;
                case "DocumentParserFailure":
                    return ItemIndexErrorType.DocumentParserFailure;
            }

        }
}


/// <summary>
/// Maps five hold state strings to HoldStatusType.
/// </summary>
internal class HoldStatusTypeParser
{
    public HoldStatusTypeParser()
    {
    }
            /// <summary>
            /// Parse("PartialHold") returns HoldStatusType.PartialHold. "Failed" is itself a valid
            /// status and returns a member; only unlisted text throws.
            /// </summary>
            public static HoldStatusType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'HoldStatusType'.",value));
                case "NotOnHold":
                    return HoldStatusType.NotOnHold;
                case "Pending":
                    return HoldStatusType.Pending;
                case "OnHold":
                    return HoldStatusType.OnHold;
                case "PartialHold":
                    return HoldStatusType.PartialHold;
                case "Failed":
                    return HoldStatusType.Failed;
            }

        }
}


/// <summary>
/// Maps three strings to MailboxSearchLocationType.
/// </summary>
internal class MailboxSearchLocationTypeParser
{
    public MailboxSearchLocationTypeParser()
    {
    }
            /// <summary>
            /// "All" is a distinct label that returns MailboxSearchLocationType.All. It is not made
            /// from PrimaryOnly and ArchiveOnly, so this parser cannot accept a combined string
            /// such as "PrimaryOnly ArchiveOnly".
            /// </summary>
            public static MailboxSearchLocationType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MailboxSearchLocationType'.",value));
                case "PrimaryOnly":
                    return MailboxSearchLocationType.PrimaryOnly;
                case "ArchiveOnly":
                    return MailboxSearchLocationType.ArchiveOnly;
                case "All":
                    return MailboxSearchLocationType.All;
            }

        }
}


/// <summary>
/// Maps two strings to SearchResultType.
/// </summary>
internal class SearchResultTypeParser
{
    public SearchResultTypeParser()
    {
    }
            /// <summary>
            /// Only "StatisticsOnly" and "PreviewOnly" are accepted. Any other text throws,
            /// including a value naming both.
            /// </summary>
            public static SearchResultType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SearchResultType'.",value));
                case "StatisticsOnly":
                    return SearchResultType.StatisticsOnly;
                case "PreviewOnly":
                    return SearchResultType.PreviewOnly;
            }

        }
}


/// <summary>
/// Maps rule field strings to RuleFieldURIType. Most strings are namespaced with a "Condition:",
/// "Exception:" or "Action:" prefix, while the member names drop the colon.
/// </summary>
internal class RuleFieldURITypeParser
{
    public RuleFieldURITypeParser()
    {
    }
            /// <summary>
            /// The full string, prefix included, is the switch key.
            /// Parse("Condition:HasAttachments") returns RuleFieldURIType.ConditionHasAttachments,
            /// while Parse("ConditionHasAttachments") without the colon, or "HasAttachments" alone,
            /// matches no label and throws.
            /// </summary>
            public static RuleFieldURIType Parse(string value)
        {

            switch (value)
            {
                default:
                    throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'RuleFieldURIType'.",value));
                // The top-level rule fields RuleId, DisplayName, Priority, IsNotSupported and
                // Actions carry no prefix. Their strings match the member names exactly.
                case "RuleId":
                    return RuleFieldURIType.RuleId;
                case "DisplayName":
                    return RuleFieldURIType.DisplayName;
                case "Priority":
                    return RuleFieldURIType.Priority;
                case "IsNotSupported":
                    return RuleFieldURIType.IsNotSupported;
                case "Actions":
                    return RuleFieldURIType.Actions;
                // The Condition and Exception groups list the same suffixes in the same order. A
                // suffix added to one group needs its own label in the other for the mapping to
                // stay symmetric.
                case "Condition:Categories":
                    return RuleFieldURIType.ConditionCategories;
                case "Condition:ContainsBodyStrings":
                    return RuleFieldURIType.ConditionContainsBodyStrings;
                case "Condition:ContainsHeaderStrings":
                    return RuleFieldURIType.ConditionContainsHeaderStrings;
                case "Condition:ContainsRecipientStrings":
                    return RuleFieldURIType.ConditionContainsRecipientStrings;
                case "Condition:ContainsSenderStrings":
                    return RuleFieldURIType.ConditionContainsSenderStrings;
                case "Condition:ContainsSubjectOrBodyStrings":
                    return RuleFieldURIType.ConditionContainsSubjectOrBodyStrings;
                case "Condition:ContainsSubjectStrings":
                    return RuleFieldURIType.ConditionContainsSubjectStrings;
                case "Condition:FlaggedForAction":
                    return RuleFieldURIType.ConditionFlaggedForAction;
                case "Condition:FromAddresses":
                    return RuleFieldURIType.ConditionFromAddresses;
                case "Condition:FromConnectedAccounts":
                    return RuleFieldURIType.ConditionFromConnectedAccounts;
                case "Condition:HasAttachments":
                    return RuleFieldURIType.ConditionHasAttachments;
                case "Condition:Importance":
                    return RuleFieldURIType.ConditionImportance;
                case "Condition:IsApprovalRequest":
                    return RuleFieldURIType.ConditionIsApprovalRequest;
                case "Condition:IsAutomaticForward":
                    return RuleFieldURIType.ConditionIsAutomaticForward;
                case "Condition:IsAutomaticReply":
                    return RuleFieldURIType.ConditionIsAutomaticReply;
                case "Condition:IsEncrypted":
                    return RuleFieldURIType.ConditionIsEncrypted;
                case "Condition:IsMeetingRequest":
                    return RuleFieldURIType.ConditionIsMeetingRequest;
                case "Condition:IsMeetingResponse":
                    return RuleFieldURIType.ConditionIsMeetingResponse;
                case "Condition:IsNDR":
                    return RuleFieldURIType.ConditionIsNDR;
                case "Condition:IsPermissionControlled":
                    return RuleFieldURIType.ConditionIsPermissionControlled;
                case "Condition:IsReadReceipt":
                    return RuleFieldURIType.ConditionIsReadReceipt;
                case "Condition:IsSigned":
                    return RuleFieldURIType.ConditionIsSigned;
                case "Condition:IsVoicemail":
                    return RuleFieldURIType.ConditionIsVoicemail;
                case "Condition:ItemClasses":
                    return RuleFieldURIType.ConditionItemClasses;
                case "Condition:MessageClassifications":
                    return RuleFieldURIType.ConditionMessageClassifications;
                case "Condition:NotSentToMe":
                    return RuleFieldURIType.ConditionNotSentToMe;
                case "Condition:SentCcMe":
                    return RuleFieldURIType.ConditionSentCcMe;
                case "Condition:SentOnlyToMe":
                    return RuleFieldURIType.ConditionSentOnlyToMe;
                case "Condition:SentToAddresses":
                    return RuleFieldURIType.ConditionSentToAddresses;
                case "Condition:SentToMe":
                    return RuleFieldURIType.ConditionSentToMe;
                case "Condition:SentToOrCcMe":
                    return RuleFieldURIType.ConditionSentToOrCcMe;
                case "Condition:Sensitivity":
                    return RuleFieldURIType.ConditionSensitivity;
                case "Condition:WithinDateRange":
                    return RuleFieldURIType.ConditionWithinDateRange;
                case "Condition:WithinSizeRange":
                    return RuleFieldURIType.ConditionWithinSizeRange;
                // "Exception:Importance" returns ExceptionImportance, not ConditionImportance. The
                // prefix alone selects the group, so equal suffixes under different prefixes give
                // different members.
                case "Exception:Categories":
                    return RuleFieldURIType.ExceptionCategories;
                case "Exception:ContainsBodyStrings":
                    return RuleFieldURIType.ExceptionContainsBodyStrings;
                case "Exception:ContainsHeaderStrings":
                    return RuleFieldURIType.ExceptionContainsHeaderStrings;
                case "Exception:ContainsRecipientStrings":
                    return RuleFieldURIType.ExceptionContainsRecipientStrings;
                case "Exception:ContainsSenderStrings":
                    return RuleFieldURIType.ExceptionContainsSenderStrings;
                case "Exception:ContainsSubjectOrBodyStrings":
                    return RuleFieldURIType.ExceptionContainsSubjectOrBodyStrings;
                case "Exception:ContainsSubjectStrings":
                    return RuleFieldURIType.ExceptionContainsSubjectStrings;
                case "Exception:FlaggedForAction":
                    return RuleFieldURIType.ExceptionFlaggedForAction;
                case "Exception:FromAddresses":
                    return RuleFieldURIType.ExceptionFromAddresses;
                case "Exception:FromConnectedAccounts":
                    return RuleFieldURIType.ExceptionFromConnectedAccounts;
                case "Exception:HasAttachments":
                    return RuleFieldURIType.ExceptionHasAttachments;
                case "Exception:Importance":
                    return RuleFieldURIType.ExceptionImportance;
                case "Exception:IsApprovalRequest":
                    return RuleFieldURIType.ExceptionIsApprovalRequest;
                case "Exception:IsAutomaticForward":
                    return RuleFieldURIType.ExceptionIsAutomaticForward;
                case "Exception:IsAutomaticReply":
                    return RuleFieldURIType.ExceptionIsAutomaticReply;
                case "Exception:IsEncrypted":
                    return RuleFieldURIType.ExceptionIsEncrypted;
                case "Exception:IsMeetingRequest":
                    return RuleFieldURIType.ExceptionIsMeetingRequest;
                case "Exception:IsMeetingResponse":
                    return RuleFieldURIType.ExceptionIsMeetingResponse;
                case "Exception:IsNDR":
                    return RuleFieldURIType.ExceptionIsNDR;
                case "Exception:IsPermissionControlled":
                    return RuleFieldURIType.ExceptionIsPermissionControlled;
                case "Exception:IsReadReceipt":
                    return RuleFieldURIType.ExceptionIsReadReceipt;
                case "Exception:IsSigned":
                    return RuleFieldURIType.ExceptionIsSigned;
                case "Exception:IsVoicemail":
                    return RuleFieldURIType.ExceptionIsVoicemail;
                case "Exception:ItemClasses":
                    return RuleFieldURIType.ExceptionItemClasses;
                case "Exception:MessageClassifications":
                    return RuleFieldURIType.ExceptionMessageClassifications;
                case "Exception:NotSentToMe":
                    return RuleFieldURIType.ExceptionNotSentToMe;
                case "Exception:SentCcMe":
                    return RuleFieldURIType.ExceptionSentCcMe;
                case "Exception:SentOnlyToMe":
                    return RuleFieldURIType.ExceptionSentOnlyToMe;
                case "Exception:SentToAddresses":
                    return RuleFieldURIType.ExceptionSentToAddresses;
                case "Exception:SentToMe":
                    return RuleFieldURIType.ExceptionSentToMe;
                case "Exception:SentToOrCcMe":
                    return RuleFieldURIType.ExceptionSentToOrCcMe;
                case "Exception:Sensitivity":
                    return RuleFieldURIType.ExceptionSensitivity;
                case "Exception:WithinDateRange":
                    return RuleFieldURIType.ExceptionWithinDateRange;
                case "Exception:WithinSizeRange":
                    return RuleFieldURIType.ExceptionWithinSizeRange;
                // The Action group has its own suffixes, none shared with the Condition or
                // Exception groups. For example, "Action:Delete" becomes ActionDelete.
                case "Action:AssignCategories":
                    return RuleFieldURIType.ActionAssignCategories;
                case "Action:CopyToFolder":
                    return RuleFieldURIType.ActionCopyToFolder;
                case "Action:Delete":
                    return RuleFieldURIType.ActionDelete;
                case "Action:ForwardAsAttachmentToRecipients":
                    return RuleFieldURIType.ActionForwardAsAttachmentToRecipients;
                case "Action:ForwardToRecipients":
                    return RuleFieldURIType.ActionForwardToRecipients;
                case "Action:MarkImportance":
                    return RuleFieldURIType.ActionMarkImportance;
                case "Action:MarkAsRead":
                    return RuleFieldURIType.ActionMarkAsRead;
                case "Action:MoveToFolder":
                    return RuleFieldURIType.ActionMoveToFolder;
                case "Action:PermanentDelete":
                    return RuleFieldURIType.ActionPermanentDelete;
                case "Action:RedirectToRecipients":
                    return RuleFieldURIType.ActionRedirectToRecipients;
                case "Action:SendSMSAlertToRecipients":
                    return RuleFieldURIType.ActionSendSMSAlertToRecipients;
                case "Action:ServerReplyWithMessage":
                    return RuleFieldURIType.ActionServerReplyWithMessage;
                case "Action:StopProcessingRules":
                    return RuleFieldURIType.ActionStopProcessingRules;
                // These last four labels have no prefix again. "Conditions" and "Exceptions" in
                // plural form are separate members from any single prefixed field such as
                // "Condition:Categories".
                case "IsEnabled":
                    return RuleFieldURIType.IsEnabled;
                case "IsInError":
                    return RuleFieldURIType.IsInError;
                case "Conditions":
                    return RuleFieldURIType.Conditions;
                case "Exceptions":
                    return RuleFieldURIType.Exceptions;
            }

        }
}
}
