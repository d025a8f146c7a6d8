namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ClientIntentMeetingInquiryActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ClientIntentMeetingInquiryActionType
	{
		SendCancellation,
		ReviveMeeting,
		SendUpdateForMaster,
		MeetingAlreadyExists,
		ExistingOccurrence,
		HasDelegates,
		DeletedVersionNotFound,
		PairedCancellationFound,
		FailedToRevive,
	}
}
