namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration BodyTypeResponseType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum BodyTypeResponseType
	{
		Best,
		HTML,
		Text,
	}
}
