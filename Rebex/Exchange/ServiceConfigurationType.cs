namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ServiceConfigurationType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ServiceConfigurationType
	{
		MailTips,
		UnifiedMessagingConfiguration,
		ProtectionRules,
		PolicyNudges,
	}
}
