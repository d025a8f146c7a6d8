namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DistinguishedPropertySetType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DistinguishedPropertySetType
	{
		Meeting,
		Appointment,
		Common,
		PublicStrings,
		Address,
		InternetHeaders,
		CalendarAssistant,
		UnifiedMessaging,
		Task,
		Sharing,
	}
}
