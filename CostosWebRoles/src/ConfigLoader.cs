using System.Configuration;

/// <summary>The tool's own configuration file (CostosWebRoles.exe.config), which holds the CostosVELNETRO connection string.</summary>
internal static class ConfigLoader
{
	public static Configuration OpenExeConfiguration()
	{
		return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
	}
}
