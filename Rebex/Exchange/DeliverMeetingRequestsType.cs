namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DeliverMeetingRequestsType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DeliverMeetingRequestsType
	{
		DelegatesOnly,
		DelegatesAndMe,
		DelegatesAndSendInformationToMe,
		NoForward,
	}
}
