namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DefaultShapeNamesType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DefaultShapeNamesType
	{
		IdOnly,
		Default,
		AllProperties,
	}
}
