namespace PrineMex.BL.Echo.Enums;
/// <summary>
/// Contains the type of file send to the server as a 'FileByteStream'
/// </summary>
public enum RequestFile
{
	/// <summary>
	/// Numbers mirror the agent protocol; changing them breaks existing agents.
	/// </summary>
	Scan = 0,
	Summary = 1,
	Installer = 2,
	Config = 3,
	ConfigV2 = 4

}
