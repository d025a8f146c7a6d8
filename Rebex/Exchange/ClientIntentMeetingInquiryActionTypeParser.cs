/*
 * Turns one of a fixed set of text tokens for a meeting inquiry action into the
 * ClientIntentMeetingInquiryActionType member with the same spelling, and throws on anything else.
 * The class holds no state, so callers use the static Parse directly, and the token must already
 * be spelled exactly as a case label.
 */
namespace Rebex.Exchange;

using System;

internal class ClientIntentMeetingInquiryActionTypeParser
{
    public static ClientIntentMeetingInquiryActionType Parse(string value)
    {
        // Matching is exact and ordinal, so a different letter case or surrounding whitespace
        // finds no match: "sendcancellation" or " ReviveMeeting" falls through to the exception.
        switch (value)
        {
            case "SendCancellation":
                return ClientIntentMeetingInquiryActionType.SendCancellation;
            case "ReviveMeeting":
                return ClientIntentMeetingInquiryActionType.ReviveMeeting;
            case "SendUpdateForMaster":
                return ClientIntentMeetingInquiryActionType.SendUpdateForMaster;
            case "MeetingAlreadyExists":
                return ClientIntentMeetingInquiryActionType.MeetingAlreadyExists;
            case "ExistingOccurrence":
                return ClientIntentMeetingInquiryActionType.ExistingOccurrence;
            case "HasDelegates":
                return ClientIntentMeetingInquiryActionType.HasDelegates;
            case "DeletedVersionNotFound":
                return ClientIntentMeetingInquiryActionType.DeletedVersionNotFound;
            case "PairedCancellationFound":
                return ClientIntentMeetingInquiryActionType.PairedCancellationFound;
            case "FailedToRevive":
                return ClientIntentMeetingInquiryActionType.FailedToRevive;
            default:
                // A null value also lands here because it equals no case label, and the message
                // echoes the value to show what was rejected.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ClientIntentMeetingInquiryActionType'.", value));
        }
    }
}
