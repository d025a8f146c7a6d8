namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemQueryTraversalType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemQueryTraversalType
	{
		Shallow,
		SoftDeleted,
		Associated,
	}
}
