namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration GetRemindersTypeReminderType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum GetRemindersTypeReminderType
	{
		All,
		Current,
		Old,
	}
}
