namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemsChoiceType2 (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemsChoiceType2
	{
		Create,
		Delete,
		ReadFlagChange,
		Update,
	}
}
