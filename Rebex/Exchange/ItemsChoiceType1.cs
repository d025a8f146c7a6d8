namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemsChoiceType1 (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemsChoiceType1
	{
		Create,
		Delete,
		Update,
		rp,
		rn,
	}
}
