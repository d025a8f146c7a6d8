namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MeetingRequestTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MeetingRequestTypeType
	{
		None,
		FullUpdate,
		InformationalUpdate,
		NewMeetingRequest,
		Outdated,
		SilentUpdate,
		PrincipalWantsCopy,
	}
}
