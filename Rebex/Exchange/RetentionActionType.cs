namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration RetentionActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum RetentionActionType
	{
		None,
		MoveToDeletedItems,
		MoveToFolder,
		DeleteAndAllowRecovery,
		PermanentlyDelete,
		MarkAsPastRetentionLimit,
		MoveToArchive,
	}
}
