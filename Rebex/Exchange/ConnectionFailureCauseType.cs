namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ConnectionFailureCauseType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ConnectionFailureCauseType
	{
		None,
		UserBusy,
		NoAnswer,
		Unavailable,
		Other,
	}
}
