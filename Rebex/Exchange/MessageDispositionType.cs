namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MessageDispositionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MessageDispositionType
	{
		SaveOnly,
		SendOnly,
		SendAndSaveCopy,
	}
}
