namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ContainmentModeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ContainmentModeType
	{
		FullString,
		Prefixed,
		Substring,
		PrefixOnWords,
		ExactPhrase,
	}
}
