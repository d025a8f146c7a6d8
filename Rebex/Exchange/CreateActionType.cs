namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration CreateActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum CreateActionType
	{
		CreateNew,
		Update,
		UpdateOrCreate,
	}
}
