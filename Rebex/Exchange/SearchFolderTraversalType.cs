namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SearchFolderTraversalType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SearchFolderTraversalType
	{
		Shallow,
		Deep,
	}
}
