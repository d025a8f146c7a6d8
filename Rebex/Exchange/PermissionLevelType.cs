namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PermissionLevelType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PermissionLevelType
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
		Custom,
	}
}
