namespace PrineMex.Logging
{
    /// <summary>
    /// Where an entry goes: the log file, the console, or both (several names mean the same). The
    /// values are flags, so callers can combine them (File | Database). Database entries are written
    /// to the log file only: this assembly has no database writer. NoDuplicates drops an entry that
    /// repeats the section's previous NoDuplicates entry.
    /// </summary>
    [Flags]
    public enum LoggingType
    {
        File = 1,
        ConsoleOnly = 2,
        Database = File | 4,
        NoDuplicates = File | 8,
        Console = File | ConsoleOnly,
        Both = Console,
        BOTH = Console,
        UIandLog = Console,
        PersistentDatabase = Database,
        All = File | ConsoleOnly | Database,
        LogToAllLoggers = All,
        MULTIPLE = All,
        Broadcast = All,

        ApplicationInsight = File,
        Background = File,
        Cloud = File,
        Debug = File,
        Details = File,
        Diagnostic = File,
        ExceptionMessage = File,
        FILE = File,
        Files = File,
        General = File,
        Info = File,
        Internal = File,
        IntuneV2 = File,
        Linear = File,
        Local = File,
        Log = File,
        LogLight = File,
        LoggingTypeSection = File,
        Message = File,
        Official = File,
        OnlyPublishedException = File,
        PROD_LOG = File,
        SERVICES = File,
        Scanning = File,
        Service = File,
        Simple = File,
        SingleEnvironment = File,
        SingleLogging = File,
        Technical = File,
        ThrowLog = File,
        Trace = File,
        Verbose = File,
        _GENERAL = File,
        dbg = File,
        log = File,
        lt_File = File,
    }
}
