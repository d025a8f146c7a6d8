namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration FlagStatusType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum FlagStatusType
	{
		NotFlagged,
		Flagged,
		Complete,
	}
}
