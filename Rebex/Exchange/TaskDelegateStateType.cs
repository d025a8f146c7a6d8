namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration TaskDelegateStateType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum TaskDelegateStateType
	{
		NoMatch,
		OwnNew,
		Owned,
		Accepted,
		Declined,
		Max,
	}
}
