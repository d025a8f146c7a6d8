namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration FreeBusyViewType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum FreeBusyViewType
	{
		None,
		MergedOnly,
		FreeBusy,
		FreeBusyMerged,
		Detailed,
		DetailedMerged,
	}
}
