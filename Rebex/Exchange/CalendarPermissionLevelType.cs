namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration CalendarPermissionLevelType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum CalendarPermissionLevelType
	{
		None,
		Owner,
		PublishingEditor,
		Editor,
		PublishingAuthor,
		Author,
		NoneditingAuthor,
		Reviewer,
		Contributor,
		FreeBusyTimeOnly,
		FreeBusyTimeAndSubjectAndLocation,
		Custom,
	}
}
