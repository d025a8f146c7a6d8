namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ModernGroupTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ModernGroupTypeType
	{
		None,
		Private,
		Secret,
		Public,
	}
}
