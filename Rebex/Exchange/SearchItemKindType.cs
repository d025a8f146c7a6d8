namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SearchItemKindType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SearchItemKindType
	{
		Email,
		Meetings,
		Tasks,
		Notes,
		Docs,
		Journals,
		Contacts,
		Im,
		Voicemail,
		Faxes,
		Posts,
		Rssfeeds,
	}
}
