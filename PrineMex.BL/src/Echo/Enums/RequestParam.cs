namespace PrineMex.BL.Echo.Enums;
/// <summary>
/// Contains all the required parameters for an DalteLor request
/// </summary>
public enum RequestParam
{
	/// <summary>
	/// Order and numbers identify request parameters; keep them stable.
	/// </summary>
	Action = 0,
	AgentKey = 1,
	AssetId = 2,
	Version = 3,
	Status = 4,
	IsSummary = 5,
	ClientVersion = 6,
	OperatingSystem = 7
}
