namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ConversationQueryTraversalType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ConversationQueryTraversalType
	{
		Shallow,
		Deep,
	}
}
