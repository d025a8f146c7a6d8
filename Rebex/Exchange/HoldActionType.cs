namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration HoldActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum HoldActionType
	{
		Create,
		Update,
		Remove,
	}
}
