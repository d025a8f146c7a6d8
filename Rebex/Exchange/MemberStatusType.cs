namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MemberStatusType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MemberStatusType
	{
		Unrecognized,
		Normal,
		Demoted,
	}
}
