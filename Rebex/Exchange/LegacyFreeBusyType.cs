namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration LegacyFreeBusyType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum LegacyFreeBusyType
	{
		Free,
		Tentative,
		Busy,
		OOF,
		WorkingElsewhere,
		NoData,
	}
}
