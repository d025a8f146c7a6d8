namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DisableReasonType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DisableReasonType
	{
		NoReason,
		OutlookClientPerformance,
		OWAClientPerformance,
		MobileClientPerformance,
	}
}
