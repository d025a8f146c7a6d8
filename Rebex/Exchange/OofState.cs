namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration OofState (types.xsd).
	/// </summary>
	internal enum OofState
	{
		Disabled,
		Enabled,
		Scheduled,
	}
}
