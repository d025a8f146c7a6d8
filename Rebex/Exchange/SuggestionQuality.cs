namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SuggestionQuality (types.xsd).
	/// </summary>
	internal enum SuggestionQuality
	{
		Excellent,
		Good,
		Fair,
		Poor,
	}
}
