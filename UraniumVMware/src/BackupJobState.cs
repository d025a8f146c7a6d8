using CommonLogic.Const;
using CommonLogic.Components;

/// <summary>
/// Holds per-job state only; nothing reads these fields here.
/// </summary>
internal sealed class BackupJobState
{
    private PendingState[] _disks;
    private int _diskcount;
    private string _reason;
    private int _flag;
    private Backup[] _files;
    private byte _state;
}
