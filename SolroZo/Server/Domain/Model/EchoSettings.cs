using System;
using System.Collections.Generic;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    /// <summary>
    /// The agent's state in DalteLor.ini (IniFileManagerCore reads and writes each key).
    /// </summary>
    public class EchoIniInfo
    {
        public bool Enabled { get; set; }
        public Guid AgentKey { get; set; }
        public Guid AssetId { get; set; }
        public string ComputerName { get; set; }
        public string Server { get; set; }
        public string Port { get; set; }
        public string Url { get; set; }
        public DateTime? LastScan { get; set; }
        public DateTime? LastSent { get; set; }
        public UpdateStatus Status { get; set; }
        public string Version { get; set; }
        public string Sudo { get; set; }
        public string SudoPass { get; set; }
        public bool ForceScan { get; set; }
        public bool DebugLogging { get; set; }
    }

    /// <summary>When the agent scans: a schedule (ScheduleManager) from StartDateTime on.</summary>
    public class Trigger
    {
        public TriggerType Type { get; set; }
        public string ScheduleName { get; set; }
        public ExecutionMode ExecutionMode { get; set; }
        public DateTime StartDateTime { get; set; }
        public long Interval { get; set; }
        public int WeekDays { get; set; }
        public int MonthDays { get; set; }
    }

    /// <summary>A file whose details the scan reports.</summary>
    public class ScanFile
    {
        public string FileName { get; set; }
    }

    /// <summary>A registry value the scan reports.</summary>
    public class ScanRegistry
    {
        public string Rootkey { get; set; }
        public string KeyName { get; set; }
        public string ValueName { get; set; }
    }

    /// <summary>A product serial the scan reads from the registry.</summary>
    public class ScanSerials
    {
        public string Product { get; set; }
        public string Regkey { get; set; }
        public string SerialID { get; set; }
        public string Value { get; set; }
        public bool Variations { get; set; }
    }
}

namespace Ralvorix.Echo.Server.Domain
{
    /// <summary>
    /// The configuration the server sends (ConfigSettingsProvider fills it from daltelorconfiguration.xml).
    /// </summary>
    public class ConfigSettings : IConfigSettings
    {
        public Guid AgentKey { get; set; }
        public string DalteLorVersion { get; set; }
        public List<Model.ScanFile> FileList { get; set; } = new List<Model.ScanFile>();
        public DateTime LastChanged { get; set; }
        public bool ModeDebug { get; set; }
        public bool NeedsFullRescan { get; set; }
        public bool NeedsPartialRescan { get; set; }
        public List<Model.ScanRegistry> RegistryList { get; set; } = new List<Model.ScanRegistry>();
        public int RetrySendAttempts { get; set; }
        public int RetrySendTime { get; set; }
        public List<Model.ScanSerials> SerialsList { get; set; } = new List<Model.ScanSerials>();
        public List<Model.Trigger> TriggersList { get; set; } = new List<Model.Trigger>();
        public List<string> UrlList { get; set; } = new List<string>();
    }
}
