/*
 * Two file browsers that find a virtual machine's disk files in backup storage and supply a
 * FileLocator to read them. Both look up the host by HostName and then the VM by VmName, and throw
 * with the names when either is missing. GetFiles returns VMFile entries whose paths are joined
 * under the VM's path, and it records that path in VmPath. GetFileLocator uses VmPath, or resolves
 * it again when it is empty, then builds a sequential DiskImageReader bounded by the two limits.
 * ArchiveRestoreSource searches an afq tree, while SnapshotRestoreSource searches a
 * BackupServiceProvider and can select a snapshot node.
 */
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.blocklevel;
using TorbeRo.Backup.Engine.BackupBrowser.VM;
using TorbeRo.Base.StreamImpl;
using DiscUtils;

internal abstract class VmRestoreSourceBase : IFileBrowser
{
    /// <summary>
    /// Plan data giving the host name, VM name and snapshot ID to look up.
    /// </summary>
    protected readonly YM HostConfig;
    protected readonly ICancelable Cancelable;
    /// <summary>
    /// Read only by SnapshotRestoreSource.GetFiles, where it sends an empty snapshot ID to the node
    /// lookup instead of the plain file list.
    /// </summary>
    protected readonly bool AllowSnapshot;
    /// <summary>
    /// Set by GetFiles and reused by GetFileLocator; the lookup is repeated only when the value is
    /// null or empty.
    /// </summary>
    protected string VmPath;
    /// <summary>
    /// DiskLimit and RestoreLimit are passed unchanged to every DiskImageReader these classes
    /// build.
    /// </summary>
    protected long DiskLimit;
    protected long RestoreLimit;
    public abstract List<VMFile> GetFiles();
    public abstract FileLocator GetFileLocator();

    public VmRestoreSourceBase(YM vmFileLevelRestorePlan, ICancelable cancelable, bool vmMachine, long length, long origLength)
    {
        HostConfig = vmFileLevelRestorePlan;
        Cancelable = cancelable;
        AllowSnapshot = vmMachine;
        VmPath = StringTable.W();
        DiskLimit = length;
        RestoreLimit = origLength;
    }
}

internal class ArchiveRestoreSource : VmRestoreSourceBase
{
    afq ArchiveTree;
    public ArchiveRestoreSource(ArchiveContext backupAccessProvider, YM vmFileLevelRestorePlan, ICancelable cancelable,
        bool vmMachine, long length, long origLength)
        : base(vmFileLevelRestorePlan, cancelable, vmMachine, length, origLength)
    {
        ArchiveTree = new afq(backupAccessProvider.G(), ((LogEntry)backupAccessProvider).A(),
                              backupAccessProvider.a());
    }

    public override List<VMFile> GetFiles()
    {
        if (ArchiveTree != null)
        {

            var host = ArchiveTree.A().FirstOrDefault(x => x.jU() == HostConfig.HostName);
            if (host == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString992(), HostConfig.HostName, ArchiveTree));
            }
            // The VM name is matched here ignoring case, while GetFileLocator below uses exact
            // equality.
            var machine = host.A().FirstOrDefault(x => x.jU().Equals(HostConfig.VmName, System.StringComparison.CurrentCultureIgnoreCase));
            if (machine == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString993(), HostConfig.HostName, HostConfig.VmName, ArchiveTree));
            }
            VmPath = machine.b();
            // Each entry's path is the VM path joined with the entry's name, typed as VM data.
            return machine.B().Select(a => new VMFile { HistoryPath = PathHelper.a(machine.b(), a.Lk()), VMFileType = VMFileType.VMData }).ToList();
        }

        // When no tree exists, an empty list is returned instead of throwing.
        return new List<VMFile>();
    }

    public override FileLocator GetFileLocator()
    {
        const AccessMode accessMode = AccessMode.Sequential;

        if (string.IsNullOrEmpty(VmPath))
        {
            var host = ArchiveTree.A().FirstOrDefault(x => x.jU() == HostConfig.HostName);
            if (host == null)
                throw new System.Exception(string.Format(StringTable.LookupString992(), HostConfig.HostName, ArchiveTree));
            var machine = host.A().FirstOrDefault(x => x.jU() == HostConfig.VmName);
            if (machine == null)
                throw new System.Exception(string.Format(StringTable.LookupString993(), HostConfig.HostName, HostConfig.VmName, ArchiveTree));
            VmPath = machine.b();
        }
        // Access is sequential, and the reader resolves paths under VmPath through the archive
        // tree.
        return new DiskImageReader(VmPath, ArchiveTree, accessMode, Cancelable, DiskLimit, RestoreLimit);
    }
}

internal class SnapshotRestoreSource : VmRestoreSourceBase
{
    BackupServiceProvider ServiceProvider;

    public SnapshotRestoreSource(ArchiveContext backupAccessProvider, YM vmFileLevelRestorePlan, ICancelable cancelable,
        bool vmMachine, long length, long origLength)
        : base(vmFileLevelRestorePlan, cancelable, vmMachine, length, origLength)
    {
        ServiceProvider = new BackupServiceProvider(backupAccessProvider.G(), ((LogEntry)backupAccessProvider).A(),
            backupAccessProvider.a());
    }

    public override List<VMFile> GetFiles()
    {
        if (ServiceProvider != null)
        {
            var host =
                ServiceProvider.a().FirstOrDefault(
                    x => x.jU() == HostConfig.HostName);
            if (host == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString992(),
                    HostConfig.HostName, ServiceProvider));
            }
            var machine =
                host.A().FirstOrDefault(
                    x => x.jU() == HostConfig.VmName);
            if (machine == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString993(),
                    HostConfig.HostName, HostConfig.VmName, ServiceProvider));
            }
            // VmPath points to a fixed entry under the VM's folder, not to the folder itself.
            VmPath = PathHelper.a(machine.b(), StringTable.LookupString953());
            // A VM without D() data throws before any file list is built.
            if (machine.D() == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString994(),
                    HostConfig.HostName, HostConfig.VmName, ServiceProvider));
            }
            // With no snapshot ID and AllowSnapshot false, the VM's plain file list from G() is
            // used.
            if (string.IsNullOrEmpty(HostConfig.SnaphotId) && !AllowSnapshot)
            {
                return machine.G().Select(a => new VMFile { HistoryPath = PathHelper.a(machine.b(), a.jU()), VMFileType = VMFileType.VMData }).ToList();
            }
            // Otherwise the node is looked up by SnaphotId, and a missing node throws with all
            // three names and the ID.
            var node = machine.B(HostConfig.SnaphotId);
            if (node == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString995(),
                    HostConfig.HostName, HostConfig.VmName, ServiceProvider, HostConfig.SnaphotId));
            }
            return node.a().Select(a => new VMFile { HistoryPath = PathHelper.a(machine.b(), a.jU()), VMFileType = VMFileType.VMData }).ToList();
        }

        return new List<VMFile>();
    }

    public override FileLocator GetFileLocator()
    {
        const AccessMode accessMode = AccessMode.Sequential;


        // Unlike ArchiveRestoreSource, a null provider skips the lookup and passes VmPath as it
        // stands.
        if (string.IsNullOrEmpty(VmPath) && ServiceProvider != null)
        {
            var host =
                ServiceProvider.a().FirstOrDefault(
                    x => x.jU() == HostConfig.HostName);
            if (host == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString992(),
                    HostConfig.HostName, ServiceProvider));
            }
            var machine =
                host.A().FirstOrDefault(
                    x => x.jU() == HostConfig.VmName);
            if (machine == null)
            {
                throw new System.Exception(string.Format(StringTable.LookupString993(),
                    HostConfig.HostName, HostConfig.VmName, ServiceProvider));
            }
            VmPath = PathHelper.a(machine.b(), StringTable.LookupString953());
        }
        return new DiskImageReader(VmPath, ServiceProvider, accessMode, Cancelable, DiskLimit, RestoreLimit);
    }
}
