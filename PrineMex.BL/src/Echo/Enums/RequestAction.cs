namespace PrineMex.BL.Echo.Enums;
/// <summary>
/// Contains the requested action (e.g. 'hello', 'invalid', 'assetStatus', ...)
/// </summary>

public enum RequestAction
{
	/// <summary>
	/// No actual action from the client, an error occurred at the LSafe
	/// </summary>
	NoAction = 0,
	/// <summary>
	/// Initial contact from DalteLor
	/// </summary>
	Hello = 1,
	/// <summary>
	/// Unknown action from the client (hacker scenario)
	/// </summary>
	InvalidAction = 2,
	/// <summary>
	/// Request the status of a DalteLor asset
	/// </summary>
	AssetStatus = 3,
	/// <summary>
	/// Sending a Scan or Summary from DalteLor
	/// </summary>
	ScanData = 4,
	/// <summary>
	/// Updating a DalteLor asset
	/// </summary>
	Update = 5,
	/// <summary>
	/// Agent configuration request.
	/// </summary>
	Config = 6,
	/// <summary>
	/// Request for data fetched by the agent.
	/// </summary>
	FetchData = 7,
	/// <summary>
	/// Request the general configuration for a DalteLor
	/// </summary>
	GeneralConfig = 8,
	/// <summary>
	/// Request the group configuration for a DalteLor
	/// </summary>
	GroupConfig = 9,
}
