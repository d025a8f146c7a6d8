namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration FlaggedForActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum FlaggedForActionType
	{
		Any,
		Call,
		DoNotForward,
		FollowUp,
		FYI,
		Forward,
		NoResponseNecessary,
		Read,
		Reply,
		ReplyToAll,
		Review,
	}
}
