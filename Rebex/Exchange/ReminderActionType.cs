namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ReminderActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ReminderActionType
	{
		Dismiss,
		Snooze,
	}
}
