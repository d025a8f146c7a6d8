namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration OnlineMeetingAccessLevelType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum OnlineMeetingAccessLevelType
	{
		Locked,
		Invited,
		Internal,
		Everyone,
	}
}
