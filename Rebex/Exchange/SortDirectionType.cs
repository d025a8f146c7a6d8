namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SortDirectionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SortDirectionType
	{
		Ascending,
		Descending,
	}
}
