namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration FolderQueryTraversalType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum FolderQueryTraversalType
	{
		Shallow,
		Deep,
		SoftDeleted,
	}
}
