/// <summary>
/// Declares shared contracts with no behavior: two callback delegate signatures, internal
/// interfaces for registering progress listeners, describing backup contexts and browsing files,
/// and enums for interruption reasons, restore-preparation states, archive backup phases and
/// verification run status. IOracleBackupContext extends IBackupContext and adds Oracle-specific
/// members.
/// </summary>
public delegate void StateChangedHandler(bool state);

public delegate void ItemCallback(VerificationResult result);

internal interface IProgressSource
{
    void AddProgressListener(System.EventHandler<TorbeRo.Backup.BackupService.RestorePrepareStrategyProgress> handler);
    void RemoveProgressListener(System.EventHandler<TorbeRo.Backup.BackupService.RestorePrepareStrategyProgress> handler);
    void ClearProgressListeners(System.EventHandler<TorbeRo.Backup.BackupService.RestorePrepareStrategyProgress> handler);
}

internal interface IOracleBackupContext : IBackupContext
{
    void ApplyNotification(TorbeRo.Backup.Engine.WebService.BackupNotificationBase notification);
    TorbeRo.Backup.Engine.Oracle.OracleBackupType BackupType { get; }
    string DatabaseName { get; }
    string UserName { get; }
    TorbeRo.Backup.Engine.Status.PlanStatus Status { get; }
    TorbeRo.Backup.Engine.Cloud.Connection.OracleDatabaseConnection OpenConnection();
    /// <summary>
    /// This hides IBackupContext.Name. An implementing class can supply one public Name that
    /// satisfies both interfaces, or implement them explicitly so that each returns a different
    /// value.
    /// </summary>
    new string Name { get; }
}

internal interface IBackupContext
{
    string Name { get; }
    TorbeRo.Backup.Engine.Plan.BasePlan Plan { get; }
    TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection Connection { get; }
    bool IsEnabled { get; }
}

internal interface IFileBrowser
{
    System.Collections.Generic.List<TorbeRo.Backup.Engine.BackupBrowser.VM.VMFile> GetFiles();
    DiscUtils.FileLocator GetFileLocator();
}

namespace TorbeRo.Backup.BackupService
{
    [System.Reflection.ObfuscationAttribute(Exclude=true)]
    public enum EngineInterruptedReason
    {
        /// <summary>
        /// None is zero, so a field of this enum that is never assigned reads as None.
        /// </summary>
        None = 0,
        Manual = 1,
        Schedule = 2,
        FatalError = 3,
        ImportError = 4,
        PreActionFailed = 5,
        ImportSnowballError = 6,
        TerminatedAbnormally = 7,
    }
    [System.Reflection.ObfuscationAttribute(Exclude=true)]
    public enum RestorePrepareStrategyProgressStateEnum
    {
        None = 0,
        Check = 1,
        Run = 2,
        Done = 3,
    }
}
namespace TorbeRo.Backup.BackupService.Engines.Archives
{
    [System.Reflection.ObfuscationAttribute(Exclude=true)]
    internal enum BackupPhases
    {
        TrueFull = 0,
        Incremental = 1,
        SyntheticFull = 2,
        ForwardIncremental = 3,
    }
}
namespace TorbeRo.Backup.BackupService.RestoreVerification
{
    [System.Reflection.ObfuscationAttribute(Exclude=true)]
    public enum RunStatusEnum
    {
        /// <summary>
        /// Running is zero, so a default RunStatusEnum value reads as Running rather than as a
        /// finished outcome.
        /// </summary>
        Running = 0,
        Success = 1,
        Failed = 2,
        Timeout = 3,
        Interrupt = 4,
    }
}
