namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration EmailPositionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum EmailPositionType
	{
		LatestReply,
		Other,
		Subject,
		Signature,
	}
}
