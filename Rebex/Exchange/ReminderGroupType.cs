namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ReminderGroupType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ReminderGroupType
	{
		Calendar,
		Task,
	}
}
