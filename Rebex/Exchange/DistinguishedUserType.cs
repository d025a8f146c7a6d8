namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DistinguishedUserType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DistinguishedUserType
	{
		Default,
		Anonymous,
	}
}
