namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ImportanceChoicesType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ImportanceChoicesType
	{
		Low,
		Normal,
		High,
	}
}
