namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration CalendarItemCreateOrDeleteOperationType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum CalendarItemCreateOrDeleteOperationType
	{
		SendToNone,
		SendOnlyToAll,
		SendToAllAndSaveCopy,
	}
}
