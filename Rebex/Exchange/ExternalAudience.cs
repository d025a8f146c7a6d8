namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ExternalAudience (types.xsd).
	/// </summary>
	internal enum ExternalAudience
	{
		None,
		Known,
		All,
	}
}
