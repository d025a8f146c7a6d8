namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PhoneCallStateType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PhoneCallStateType
	{
		Idle,
		Connecting,
		Alerted,
		Connected,
		Disconnected,
		Incoming,
		Transferring,
		Forwarding,
	}
}
