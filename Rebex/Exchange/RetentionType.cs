namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration RetentionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum RetentionType
	{
		Delete,
		Archive,
	}
}
