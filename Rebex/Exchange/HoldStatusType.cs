namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration HoldStatusType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum HoldStatusType
	{
		NotOnHold,
		Pending,
		OnHold,
		PartialHold,
		Failed,
	}
}
