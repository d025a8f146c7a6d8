namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration StandardGroupByType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum StandardGroupByType
	{
		ConversationTopic,
	}
}
