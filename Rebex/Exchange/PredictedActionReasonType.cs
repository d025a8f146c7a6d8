namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PredictedActionReasonType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PredictedActionReasonType
	{
		None,
		ConversationStarterIsYou,
		OnlyRecipient,
		ConversationContributions,
		MarkedImportantBySender,
		SenderIsManager,
		SenderIsInManagementChain,
		SenderIsDirectReport,
		ActionBasedOnSender,
		NameOnToLine,
		NameOnCcLine,
		ManagerPosition,
		ReplyToAMessageFromMe,
		PreviouslyFlagged,
		ActionBasedOnRecipients,
		ActionBasedOnSubjectWords,
		ActionBasedOnBasedOnBodyWords,
	}
}
