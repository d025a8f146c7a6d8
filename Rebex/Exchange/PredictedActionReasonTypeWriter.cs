/*
 * Writes a PredictedActionReasonType value as XML text. The static Write holds one case for each
 * of seventeen handled members, each passing XmlWriter.WriteValue a literal identical to the
 * member name. Values with no case throw ArgumentOutOfRangeException before any output.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes PredictedActionReasonType values as XML text.
	/// </summary>
	internal class PredictedActionReasonTypeWriter
	{
		public PredictedActionReasonTypeWriter()
		{
		}

		/// <summary>
		/// Because the strings are literals rather than enum ToString output, the emitted text
		/// stays fixed even if a member is renamed; a new member needs its own case here.
		/// </summary>
		public static void Write(XmlWriter writer, PredictedActionReasonType value)
		{
			PredictedActionReasonType kind = value;
			switch (kind)
			{
			// None is a regular case and is written as the text None.
			case PredictedActionReasonType.None:
				writer.WriteValue("None");
				break;
			case PredictedActionReasonType.ConversationStarterIsYou:
				writer.WriteValue("ConversationStarterIsYou");
				break;
			case PredictedActionReasonType.OnlyRecipient:
				writer.WriteValue("OnlyRecipient");
				break;
			case PredictedActionReasonType.ConversationContributions:
				writer.WriteValue("ConversationContributions");
				break;
			case PredictedActionReasonType.MarkedImportantBySender:
				writer.WriteValue("MarkedImportantBySender");
				break;
			case PredictedActionReasonType.SenderIsManager:
				writer.WriteValue("SenderIsManager");
				break;
			case PredictedActionReasonType.SenderIsInManagementChain:
				writer.WriteValue("SenderIsInManagementChain");
				break;
			case PredictedActionReasonType.SenderIsDirectReport:
				writer.WriteValue("SenderIsDirectReport");
				break;
			case PredictedActionReasonType.ActionBasedOnSender:
				writer.WriteValue("ActionBasedOnSender");
				break;
			case PredictedActionReasonType.NameOnToLine:
				writer.WriteValue("NameOnToLine");
				break;
			case PredictedActionReasonType.NameOnCcLine:
				writer.WriteValue("NameOnCcLine");
				break;
			case PredictedActionReasonType.ManagerPosition:
				writer.WriteValue("ManagerPosition");
				break;
			case PredictedActionReasonType.ReplyToAMessageFromMe:
				writer.WriteValue("ReplyToAMessageFromMe");
				break;
			case PredictedActionReasonType.PreviouslyFlagged:
				writer.WriteValue("PreviouslyFlagged");
				break;
			case PredictedActionReasonType.ActionBasedOnRecipients:
				writer.WriteValue("ActionBasedOnRecipients");
				break;
			case PredictedActionReasonType.ActionBasedOnSubjectWords:
				writer.WriteValue("ActionBasedOnSubjectWords");
				break;
			// The literal matches the member name character for character, including the repeated
			// BasedOn.
			case PredictedActionReasonType.ActionBasedOnBasedOnBodyWords:
				writer.WriteValue("ActionBasedOnBasedOnBodyWords");
				break;
			// Reached only for values without a case above; the value appears in the message, as a
			// number if it is undefined.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
