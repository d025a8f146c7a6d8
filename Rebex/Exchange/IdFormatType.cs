namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration IdFormatType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum IdFormatType
	{
		EwsLegacyId,
		EwsId,
		EntryId,
		HexEntryId,
		StoreId,
		OwaId,
	}
}
