namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ElcFolderType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ElcFolderType
	{
		Calendar,
		Contacts,
		DeletedItems,
		Drafts,
		Inbox,
		JunkEmail,
		Journal,
		Notes,
		Outbox,
		SentItems,
		Tasks,
		All,
		ManagedCustomFolder,
		RssSubscriptions,
		SyncIssues,
		ConversationHistory,
		Personal,
		RecoverableItems,
		NonIpmRoot,
	}
}
