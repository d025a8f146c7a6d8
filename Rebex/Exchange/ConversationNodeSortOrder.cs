namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ConversationNodeSortOrder (types.xsd).
	/// </summary>
	internal enum ConversationNodeSortOrder
	{
		TreeOrderAscending,
		TreeOrderDescending,
		DateOrderAscending,
		DateOrderDescending,
	}
}
