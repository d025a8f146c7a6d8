namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ResponseClassType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ResponseClassType
	{
		Success,
		Warning,
		Error,
	}
}
