namespace Rebex.Exchange
{
	/// <summary>
	/// SOAP headers an EWS operation may carry (NXW's table): A DateTimePrecision, D ExchangeImpersonation,
	/// C MailboxCulture, O RequestServerVersion, J ServerVersionInfo, T TimeZoneContext, R ManagementRole.
	/// </summary>
	internal enum EXW
	{
		A,
		D,
		C,
		O,
		J,
		T,
		R,
	}
}
