namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SendPromptType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SendPromptType
	{
		None,
		Send,
		VotingOption,
	}
}
