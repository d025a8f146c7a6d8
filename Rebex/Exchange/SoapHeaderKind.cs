namespace Rebex.Exchange
{
	/// <summary>
	/// SOAP headers an EWS operation may carry (EwsSoapClient's table).
	/// </summary>
	internal enum SoapHeaderKind
	{
		DateTimePrecision,
		ExchangeImpersonation,
		MailboxCulture,
		RequestServerVersion,
		ServerVersionInfo,
		TimeZoneContext,
		ManagementRole,
	}
}
