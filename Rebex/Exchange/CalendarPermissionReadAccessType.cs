namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration CalendarPermissionReadAccessType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum CalendarPermissionReadAccessType
	{
		None,
		TimeOnly,
		TimeAndSubjectAndLocation,
		FullDetails,
	}
}
