namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ResponseTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ResponseTypeType
	{
		Unknown,
		Organizer,
		Tentative,
		Accept,
		Decline,
		NoResponseReceived,
	}
}
