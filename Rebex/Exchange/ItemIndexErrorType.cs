namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemIndexErrorType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemIndexErrorType
	{
		None,
		GenericError,
		Timeout,
		StaleEvent,
		MailboxOffline,
		AttachmentLimitReached,
		MarsWriterTruncation,
		DocumentParserFailure,
	}
}
