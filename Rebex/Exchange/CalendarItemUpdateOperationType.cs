namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration CalendarItemUpdateOperationType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum CalendarItemUpdateOperationType
	{
		SendToNone,
		SendOnlyToAll,
		SendOnlyToChanged,
		SendToAllAndSaveCopy,
		SendToChangedAndSaveCopy,
	}
}
