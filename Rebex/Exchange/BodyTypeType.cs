namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration BodyTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum BodyTypeType
	{
		HTML,
		Text,
	}
}
