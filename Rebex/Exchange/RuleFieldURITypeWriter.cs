/*
 * Writes a RuleFieldURIType value as XML text. Unlike the other writers, these strings differ from
 * the member names: ninety cases map each member to a literal that inserts a colon after a
 * Condition, Exception or Action prefix where the member name has one. C# identifiers cannot
 * contain a colon, so each literal carries the exact text and ToString output could not replace
 * it. Values without a case throw ArgumentOutOfRangeException before anything is written.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes RuleFieldURIType values as XML text.
	/// </summary>
	internal class RuleFieldURITypeWriter
	{
		/// <summary>
		/// Holds no state; Write is static and works without an instance.
		/// </summary>
		public RuleFieldURITypeWriter()
		{
		}

		/// <summary>
		/// Writes one text value into whatever element or attribute the caller has open. For
		/// example, RuleFieldURIType.ConditionHasAttachments produces Condition:HasAttachments,
		/// while RuleFieldURIType.Priority produces Priority unchanged.
		/// </summary>
		public static void Write(XmlWriter writer, RuleFieldURIType value)
		{
			RuleFieldURIType kind = value;
			switch (kind)
			{
			// The first five members have no prefix, so each writes its own name unchanged.
			case RuleFieldURIType.RuleId:
				writer.WriteValue("RuleId");
				break;
			case RuleFieldURIType.DisplayName:
				writer.WriteValue("DisplayName");
				break;
			case RuleFieldURIType.Priority:
				writer.WriteValue("Priority");
				break;
			case RuleFieldURIType.IsNotSupported:
				writer.WriteValue("IsNotSupported");
				break;
			// Actions has no colon and differs from the Action: prefixed strings further down;
			// they are separate members with separate texts.
			case RuleFieldURIType.Actions:
				writer.WriteValue("Actions");
				break;
			// The thirty-four Condition members that follow each write Condition: followed by the
			// rest of the member name; for example, ConditionCategories becomes
			// Condition:Categories.
			case RuleFieldURIType.ConditionCategories:
				writer.WriteValue("Condition:Categories");
				break;
			case RuleFieldURIType.ConditionContainsBodyStrings:
				writer.WriteValue("Condition:ContainsBodyStrings");
				break;
			case RuleFieldURIType.ConditionContainsHeaderStrings:
				writer.WriteValue("Condition:ContainsHeaderStrings");
				break;
			case RuleFieldURIType.ConditionContainsRecipientStrings:
				writer.WriteValue("Condition:ContainsRecipientStrings");
				break;
			case RuleFieldURIType.ConditionContainsSenderStrings:
				writer.WriteValue("Condition:ContainsSenderStrings");
				break;
			case RuleFieldURIType.ConditionContainsSubjectOrBodyStrings:
				writer.WriteValue("Condition:ContainsSubjectOrBodyStrings");
				break;
			case RuleFieldURIType.ConditionContainsSubjectStrings:
				writer.WriteValue("Condition:ContainsSubjectStrings");
				break;
			case RuleFieldURIType.ConditionFlaggedForAction:
				writer.WriteValue("Condition:FlaggedForAction");
				break;
			case RuleFieldURIType.ConditionFromAddresses:
				writer.WriteValue("Condition:FromAddresses");
				break;
			case RuleFieldURIType.ConditionFromConnectedAccounts:
				writer.WriteValue("Condition:FromConnectedAccounts");
				break;
			case RuleFieldURIType.ConditionHasAttachments:
				writer.WriteValue("Condition:HasAttachments");
				break;
			case RuleFieldURIType.ConditionImportance:
				writer.WriteValue("Condition:Importance");
				break;
			case RuleFieldURIType.ConditionIsApprovalRequest:
				writer.WriteValue("Condition:IsApprovalRequest");
				break;
			case RuleFieldURIType.ConditionIsAutomaticForward:
				writer.WriteValue("Condition:IsAutomaticForward");
				break;
			case RuleFieldURIType.ConditionIsAutomaticReply:
				writer.WriteValue("Condition:IsAutomaticReply");
				break;
			case RuleFieldURIType.ConditionIsEncrypted:
				writer.WriteValue("Condition:IsEncrypted");
				break;
			case RuleFieldURIType.ConditionIsMeetingRequest:
				writer.WriteValue("Condition:IsMeetingRequest");
				break;
			case RuleFieldURIType.ConditionIsMeetingResponse:
				writer.WriteValue("Condition:IsMeetingResponse");
				break;
			// The suffix keeps the upper-case NDR of the member name.
			case RuleFieldURIType.ConditionIsNDR:
				writer.WriteValue("Condition:IsNDR");
				break;
			case RuleFieldURIType.ConditionIsPermissionControlled:
				writer.WriteValue("Condition:IsPermissionControlled");
				break;
			case RuleFieldURIType.ConditionIsReadReceipt:
				writer.WriteValue("Condition:IsReadReceipt");
				break;
			case RuleFieldURIType.ConditionIsSigned:
				writer.WriteValue("Condition:IsSigned");
				break;
			case RuleFieldURIType.ConditionIsVoicemail:
				writer.WriteValue("Condition:IsVoicemail");
				break;
			case RuleFieldURIType.ConditionItemClasses:
				writer.WriteValue("Condition:ItemClasses");
				break;
			case RuleFieldURIType.ConditionMessageClassifications:
				writer.WriteValue("Condition:MessageClassifications");
				break;
			case RuleFieldURIType.ConditionNotSentToMe:
				writer.WriteValue("Condition:NotSentToMe");
				break;
			case RuleFieldURIType.ConditionSentCcMe:
				writer.WriteValue("Condition:SentCcMe");
				break;
			case RuleFieldURIType.ConditionSentOnlyToMe:
				writer.WriteValue("Condition:SentOnlyToMe");
				break;
			case RuleFieldURIType.ConditionSentToAddresses:
				writer.WriteValue("Condition:SentToAddresses");
				break;
			case RuleFieldURIType.ConditionSentToMe:
				writer.WriteValue("Condition:SentToMe");
				break;
			case RuleFieldURIType.ConditionSentToOrCcMe:
				writer.WriteValue("Condition:SentToOrCcMe");
				break;
			case RuleFieldURIType.ConditionSensitivity:
				writer.WriteValue("Condition:Sensitivity");
				break;
			case RuleFieldURIType.ConditionWithinDateRange:
				writer.WriteValue("Condition:WithinDateRange");
				break;
			case RuleFieldURIType.ConditionWithinSizeRange:
				writer.WriteValue("Condition:WithinSizeRange");
				break;
			// The thirty-four Exception members use the same suffixes in the same order as the
			// Condition block, each written after Exception: instead of Condition:; for example,
			// ExceptionImportance becomes Exception:Importance.
			case RuleFieldURIType.ExceptionCategories:
				writer.WriteValue("Exception:Categories");
				break;
			case RuleFieldURIType.ExceptionContainsBodyStrings:
				writer.WriteValue("Exception:ContainsBodyStrings");
				break;
			case RuleFieldURIType.ExceptionContainsHeaderStrings:
				writer.WriteValue("Exception:ContainsHeaderStrings");
				break;
			case RuleFieldURIType.ExceptionContainsRecipientStrings:
				writer.WriteValue("Exception:ContainsRecipientStrings");
				break;
			case RuleFieldURIType.ExceptionContainsSenderStrings:
				writer.WriteValue("Exception:ContainsSenderStrings");
				break;
			case RuleFieldURIType.ExceptionContainsSubjectOrBodyStrings:
				writer.WriteValue("Exception:ContainsSubjectOrBodyStrings");
				break;
			case RuleFieldURIType.ExceptionContainsSubjectStrings:
				writer.WriteValue("Exception:ContainsSubjectStrings");
				break;
			// A new Condition member usually has an Exception twin; each member needs its own
			// case, or its value falls to the throwing default.
			case RuleFieldURIType.ExceptionFlaggedForAction:
				writer.WriteValue("Exception:FlaggedForAction");
				break;
			case RuleFieldURIType.ExceptionFromAddresses:
				writer.WriteValue("Exception:FromAddresses");
				break;
			case RuleFieldURIType.ExceptionFromConnectedAccounts:
				writer.WriteValue("Exception:FromConnectedAccounts");
				break;
			case RuleFieldURIType.ExceptionHasAttachments:
				writer.WriteValue("Exception:HasAttachments");
				break;
			case RuleFieldURIType.ExceptionImportance:
				writer.WriteValue("Exception:Importance");
				break;
			case RuleFieldURIType.ExceptionIsApprovalRequest:
				writer.WriteValue("Exception:IsApprovalRequest");
				break;
			case RuleFieldURIType.ExceptionIsAutomaticForward:
				writer.WriteValue("Exception:IsAutomaticForward");
				break;
			case RuleFieldURIType.ExceptionIsAutomaticReply:
				writer.WriteValue("Exception:IsAutomaticReply");
				break;
			case RuleFieldURIType.ExceptionIsEncrypted:
				writer.WriteValue("Exception:IsEncrypted");
				break;
			case RuleFieldURIType.ExceptionIsMeetingRequest:
				writer.WriteValue("Exception:IsMeetingRequest");
				break;
			case RuleFieldURIType.ExceptionIsMeetingResponse:
				writer.WriteValue("Exception:IsMeetingResponse");
				break;
			case RuleFieldURIType.ExceptionIsNDR:
				writer.WriteValue("Exception:IsNDR");
				break;
			case RuleFieldURIType.ExceptionIsPermissionControlled:
				writer.WriteValue("Exception:IsPermissionControlled");
				break;
			case RuleFieldURIType.ExceptionIsReadReceipt:
				writer.WriteValue("Exception:IsReadReceipt");
				break;
			case RuleFieldURIType.ExceptionIsSigned:
				writer.WriteValue("Exception:IsSigned");
				break;
			case RuleFieldURIType.ExceptionIsVoicemail:
				writer.WriteValue("Exception:IsVoicemail");
				break;
			case RuleFieldURIType.ExceptionItemClasses:
				writer.WriteValue("Exception:ItemClasses");
				break;
			case RuleFieldURIType.ExceptionMessageClassifications:
				writer.WriteValue("Exception:MessageClassifications");
				break;
			case RuleFieldURIType.ExceptionNotSentToMe:
				writer.WriteValue("Exception:NotSentToMe");
				break;
			case RuleFieldURIType.ExceptionSentCcMe:
				writer.WriteValue("Exception:SentCcMe");
				break;
			case RuleFieldURIType.ExceptionSentOnlyToMe:
				writer.WriteValue("Exception:SentOnlyToMe");
				break;
			case RuleFieldURIType.ExceptionSentToAddresses:
				writer.WriteValue("Exception:SentToAddresses");
				break;
			case RuleFieldURIType.ExceptionSentToMe:
				writer.WriteValue("Exception:SentToMe");
				break;
			case RuleFieldURIType.ExceptionSentToOrCcMe:
				writer.WriteValue("Exception:SentToOrCcMe");
				break;
			case RuleFieldURIType.ExceptionSensitivity:
				writer.WriteValue("Exception:Sensitivity");
				break;
			case RuleFieldURIType.ExceptionWithinDateRange:
				writer.WriteValue("Exception:WithinDateRange");
				break;
			case RuleFieldURIType.ExceptionWithinSizeRange:
				writer.WriteValue("Exception:WithinSizeRange");
				break;
			// The thirteen Action members each write Action: followed by the rest of the member
			// name; for example, ActionMoveToFolder becomes Action:MoveToFolder.
			case RuleFieldURIType.ActionAssignCategories:
				writer.WriteValue("Action:AssignCategories");
				break;
			case RuleFieldURIType.ActionCopyToFolder:
				writer.WriteValue("Action:CopyToFolder");
				break;
			case RuleFieldURIType.ActionDelete:
				writer.WriteValue("Action:Delete");
				break;
			case RuleFieldURIType.ActionForwardAsAttachmentToRecipients:
				writer.WriteValue("Action:ForwardAsAttachmentToRecipients");
				break;
			case RuleFieldURIType.ActionForwardToRecipients:
				writer.WriteValue("Action:ForwardToRecipients");
				break;
			case RuleFieldURIType.ActionMarkImportance:
				writer.WriteValue("Action:MarkImportance");
				break;
			case RuleFieldURIType.ActionMarkAsRead:
				writer.WriteValue("Action:MarkAsRead");
				break;
			case RuleFieldURIType.ActionMoveToFolder:
				writer.WriteValue("Action:MoveToFolder");
				break;
			case RuleFieldURIType.ActionPermanentDelete:
				writer.WriteValue("Action:PermanentDelete");
				break;
			case RuleFieldURIType.ActionRedirectToRecipients:
				writer.WriteValue("Action:RedirectToRecipients");
				break;
			// The suffix keeps the upper-case SMS of the member name.
			case RuleFieldURIType.ActionSendSMSAlertToRecipients:
				writer.WriteValue("Action:SendSMSAlertToRecipients");
				break;
			case RuleFieldURIType.ActionServerReplyWithMessage:
				writer.WriteValue("Action:ServerReplyWithMessage");
				break;
			case RuleFieldURIType.ActionStopProcessingRules:
				writer.WriteValue("Action:StopProcessingRules");
				break;
			// The last four members have no prefix and write their names unchanged.
			case RuleFieldURIType.IsEnabled:
				writer.WriteValue("IsEnabled");
				break;
			case RuleFieldURIType.IsInError:
				writer.WriteValue("IsInError");
				break;
			// Conditions and Exceptions are written without a colon and do not collide with the
			// Condition: and Exception: strings above.
			case RuleFieldURIType.Conditions:
				writer.WriteValue("Conditions");
				break;
			case RuleFieldURIType.Exceptions:
				writer.WriteValue("Exceptions");
				break;
			// Reached for any value outside the ninety cases, such as an integer cast to the enum;
			// the message shows such a value as its number.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
