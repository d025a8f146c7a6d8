namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration LobbyBypassType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum LobbyBypassType
	{
		Disabled,
		EnabledForGatewayParticipants,
	}
}
