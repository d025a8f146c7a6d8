namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ContainmentComparisonType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ContainmentComparisonType
	{
		Exact,
		IgnoreCase,
		IgnoreNonSpacingCharacters,
		Loose,
		IgnoreCaseAndNonSpacingCharacters,
		LooseAndIgnoreCase,
		LooseAndIgnoreNonSpace,
		LooseAndIgnoreCaseAndIgnoreNonSpace,
	}
}
