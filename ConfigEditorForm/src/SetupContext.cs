using System.IO;

/// <summary>
/// What the setup program hands the editor: its two components (GetBotAgent: the bot agent, GetDaemon: the
/// service/daemon) and the user's access (GetAccess). A component is installed (IsInstalled) when its config file
/// exists; GetConfigPath is that file and ReadConfigXml its XML.
/// </summary>
public sealed class SetupContext
{
    private readonly ComponentInfo first;
    private readonly ComponentInfo second;
    private readonly AccessInfo access;

    public SetupContext(string firstConfigPath, string secondConfigPath, bool fullAccess)
    {
        first = new ComponentInfo(firstConfigPath);
        second = new ComponentInfo(secondConfigPath);
        access = new AccessInfo(fullAccess);
    }

    public ComponentInfo GetBotAgent() => first;
    public ComponentInfo GetDaemon() => second;
    public AccessInfo GetAccess() => access;

    public sealed class ComponentInfo
    {
        private readonly string configPath;

        public ComponentInfo(string configPath)
        {
            this.configPath = configPath;
        }

        public bool IsInstalled() => !string.IsNullOrEmpty(configPath) && File.Exists(configPath);
        public string GetConfigPath() => configPath;
        public string ReadConfigXml() => IsInstalled() ? File.ReadAllText(configPath) : string.Empty;
    }

    public sealed class AccessInfo
    {
        private readonly bool fullAccess;

        public AccessInfo(bool fullAccess)
        {
            this.fullAccess = fullAccess;
        }

        public bool HasFullAccess() => fullAccess;
    }
}

/// <summary>A setting the editor knows: its key (GetKey()), default value, the values it accepts and a note.</summary>
public sealed class ServerProfile
{
    private readonly string key;
    public readonly string DefaultValue;
    public readonly string[] AllowedValues;
    public readonly string Note;

    private ServerProfile(string key, string defaultValue, string[] allowedValues, string note)
    {
        this.key = key;
        DefaultValue = defaultValue;
        AllowedValues = allowedValues;
        Note = note;
    }

    public static ServerProfile Create(string key, string defaultValue, string[] allowedValues, string note) => new ServerProfile(key, defaultValue, allowedValues, note);

    public string GetKey() => key;
}

/// <summary>The editor's texts are stored encrypted; each stands as a placeholder naming its id.</summary>
internal static class ResourceLookup
{
    public static string csv(int id) => "[string " + id + "]";
    public static string ejb(string id) => "[string " + id + "]";
}
