namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ConversationActionTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ConversationActionTypeType
	{
		AlwaysCategorize,
		AlwaysDelete,
		AlwaysMove,
		Delete,
		Move,
		Copy,
		SetReadState,
		SetRetentionPolicy,
		Flag,
	}
}
