namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DistinguishedFolderIdNameType (types.xsd); the values are the names the parser and writer use.
	/// Public because the public EwsExtensions.ConvertToEws returns it.
	/// </summary>
	public enum DistinguishedFolderIdNameType
	{
		calendar,
		contacts,
		deleteditems,
		drafts,
		inbox,
		journal,
		notes,
		outbox,
		sentitems,
		tasks,
		msgfolderroot,
		publicfoldersroot,
		root,
		junkemail,
		searchfolders,
		voicemail,
		recoverableitemsroot,
		recoverableitemsdeletions,
		recoverableitemsversions,
		recoverableitemspurges,
		archiveroot,
		archivemsgfolderroot,
		archivedeleteditems,
		archiverecoverableitemsroot,
		archiverecoverableitemsdeletions,
		archiverecoverableitemsversions,
		archiverecoverableitemspurges,
		syncissues,
		conflicts,
		localfailures,
		serverfailures,
		recipientcache,
		quickcontacts,
		conversationhistory,
		adminauditlogs,
		todosearch,
		mycontacts,
		directory,
		imcontactlist,
		peopleconnect,
		favorites,
	}
}
