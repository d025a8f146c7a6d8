namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PresentersType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PresentersType
	{
		Disabled,
		Internal,
		Everyone,
	}
}
