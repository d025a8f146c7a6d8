namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DisposalType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DisposalType
	{
		HardDelete,
		SoftDelete,
		MoveToDeletedItems,
	}
}
