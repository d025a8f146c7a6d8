namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration AffectedTaskOccurrencesType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum AffectedTaskOccurrencesType
	{
		AllOccurrences,
		SpecifiedOccurrenceOnly,
	}
}
