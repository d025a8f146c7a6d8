/*
 * Backs up one VMware virtual machine into a dated folder, either by copying its files or by
 * streaming disk blocks through an ESXi connection. RunBackup drives the whole job. It builds the
 * target folder with BuildTargetPath, prepares snapshots and change tracking, and copies the
 * non-disk files. It then either feeds changed extents from QueryChangedAreas into ESXiClass disk
 * by disk, or copies the disk files. Last, it saves metadata through ConfigDataStore and calls
 * PurgeOldBackups. RunBackup, BuildTargetPath and PurgeOldBackups read and rewrite shared fields
 * such as currentBackupPath, startTime, skippedPaths and mode. The public flags and connection
 * fields must be set before RunBackup runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using CommonLogic.Components;
using CommonLogic.Components.FileSystem;
using CommonLogic.Const;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using UraniumVMware;
using Virtualization.ESXi;
using VimApi_55;

public sealed partial class VmBackupJob
{
    /// <summary>
    /// Set when RunBackup starts and used as the last part of the backup folder name. The
    /// incremental scanner may replace it.
    /// </summary>
    private DateTime startTime;
    /// <summary>
    /// Written only at the very end of a RunBackup that completes without throwing.
    /// </summary>
    private DateTime endTime;
    /// <summary>
    /// Holds a string-table text: one is set when RunBackup starts, another only when it finishes.
    /// </summary>
    private string status;
    /// <summary>
    /// Defaults to true. When set, RunBackup removes leftover job snapshots, creates the job
    /// snapshot and removes it again on success and on every failure branch.
    /// </summary>
    public bool UseSnapshot;
    /// <summary>
    /// Passed through unchanged as the last argument of every CreateSnapshot call in RunBackup.
    /// </summary>
    public bool WaitForCompletion;
    /// <summary>
    /// When true, RunBackup calls PowerOn on the machine after the job snapshot is removed.
    /// </summary>
    public bool RunCleanup;
    /// <summary>
    /// When true, RunBackup shuts the machine down right after reading its inventory path, before
    /// any snapshot work.
    /// </summary>
    public bool ResetChangeTracking;
    /// <summary>
    /// Chooses the flat-copy backup type on the file-copy branch. It also skips the up-front
    /// free-space check and is recorded with the metadata.
    /// </summary>
    public bool UseFlatCopy;
    /// <summary>
    /// Together with a positive generations value, selects the block-level branch that reads
    /// changed disk areas instead of copying disk files.
    /// </summary>
    public bool UseChangeTracking;
    /// <summary>
    /// Host name and credentials below are used only on the block-level branch to open the
    /// ESXiClass connection.
    /// </summary>
    public string hostName;
    public string serverThumbprint;
    public string userName;
    public string password;
    /// <summary>
    /// Any value above zero turns on the block-level branch, exactly as UseChangeTracking does.
    /// Without ResetTracking it also runs the incremental scanner with this value as MinValidDisks.
    /// </summary>
    public int generations;
    /// <summary>
    /// Toggles change tracking off and on before the backup, forces a full backup, and skips the
    /// incremental scanner.
    /// </summary>
    public bool ResetTracking;
    /// <summary>
    /// Starts as Incremental. During the disk loop it falls back to AllAllocated, then Full, or
    /// becomes Failed when changed-area queries fail.
    /// </summary>
    private BackupMode mode;
    private string vmName;
    private string destinationPath;
    /// <summary>
    /// Passed to GetDisks to choose which disks of the machine are backed up.
    /// </summary>
    private List<string> diskFilter;
    /// <summary>
    /// Number of complete backup folders PurgeOldBackups leaves in place. The constructor
    /// overwrites the default of 1.
    /// </summary>
    private int versionsToKeep;
    /// <summary>
    /// Folders that PurgeOldBackups deletes after the old backups. The incremental scanner may
    /// supply a new list.
    /// </summary>
    private List<string> skippedPaths;
    /// <summary>
    /// While non-empty it is returned unchanged by BuildTargetPath. RunBackup clears it when it
    /// needs the path rebuilt from the start time.
    /// </summary>
    private string currentBackupPath;
    /// <summary>
    /// Collects the copied file paths and the final metadata row, then is saved as XML into the
    /// backup folder.
    /// </summary>
    private ConfigDataStore dataStore;
    /// <summary>
    /// File that OnProgress writes progress into. It is set per disk just before the disk transfer
    /// starts.
    /// </summary>
    private string progressFile;
    /// <summary>
    /// Byte total of the current disk as returned by AddDiskSectorInfo. It is used for progress
    /// output and the per-disk free-space check.
    /// </summary>
    private long totalBytes;
    /// <summary>
    /// True only while BackupDisk runs for a disk, so OnProgress logs progress only during a
    /// transfer.
    /// </summary>
    private bool isTransferring;
    /// <summary>
    /// Created only on the block-level branch. OnProgress dereferences it, so the handler is
    /// attached only after the object exists.
    /// </summary>
    private ESXiClass esxi;

    /// <summary>
    /// Win32 free-space query in its ANSI form. VBByRefStr passes the path string by reference,
    /// which is why CheckFreeSpace passes the field with ref.
    /// </summary>
    [DllImport("kernel32", EntryPoint = "GetDiskFreeSpaceExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    private static extern long GetDiskFreeSpaceEx([MarshalAs(UnmanagedType.VBByRefStr)] ref string directoryName, ref long freeBytesAvailable, ref long totalNumberOfBytes, ref long totalNumberOfFreeBytes);

    // Methods
    public VmBackupJob(string vmName, string destinationPath, List<string> diskFilter, int versionsToKeep)
    {
        // Every field gets a default first. The constructor arguments then overwrite name,
        // destination, filter and the number of versions to keep.
        this.startTime = DateTime.MinValue;
        this.endTime = DateTime.MinValue;
        this.status = string.Empty;
        this.UseSnapshot = true;
        this.WaitForCompletion = false;
        this.RunCleanup = false;
        this.ResetChangeTracking = false;
        this.UseFlatCopy = false;
        this.UseChangeTracking = false;
        this.hostName = string.Empty;
        this.serverThumbprint = string.Empty;
        this.userName = string.Empty;
        this.password = string.Empty;
        this.ResetTracking = false;
        this.mode = BackupMode.Incremental;
        this.vmName = string.Empty;
        this.destinationPath = string.Empty;
        this.versionsToKeep = 1;
        this.skippedPaths = new List<string>();
        this.dataStore = null;
        this.progressFile = string.Empty;
        this.totalBytes = 0L;
        this.isTransferring = false;
        this.vmName = vmName;
        this.destinationPath = destinationPath;
        this.diskFilter = diskFilter;
        this.versionsToKeep = versionsToKeep;
        // One metadata store per job, keyed by the machine name given here.
        this.dataStore = new ConfigDataStore(vmName);
    }

    /// <summary>
    /// Handles ESXiClass.ClassEvent during disk transfers. It writes bytes done against totalBytes
    /// into progressFile and requests an abort whenever the runtime cancel flag is on.
    /// </summary>
    private void OnProgress(object sender, ClassEventArgs e)
    {
        if (this.isTransferring)
        {
            FileLogger.LogProgress(this.progressFile, e.bytesDone, this.totalBytes);
        }
        // Setting esxi.abort is the only way a running transfer is stopped from here. When
        // BackupDisk then throws, RunBackup sees the same flag and raises CancelledException.
        if (RuntimeFlags.IsEnabled)
        {
            this.esxi.abort = true;
        }
    }

    /// <summary>
    /// Returns the last status text set by RunBackup, or an empty string before the first run.
    /// </summary>
    public string GetStatus() => 
        this.status;

    /// <summary>
    /// Returns the cached currentBackupPath when it is non-empty. Otherwise it joins the
    /// destination, a string-table separator, the machine name, the separator again, and startTime
    /// formatted with a string-table pattern.
    /// </summary>
    public string BuildTargetPath()
    {
        string targetPath;
        if ((this.currentBackupPath != null) && (this.currentBackupPath.Length > 0))
        {
            targetPath = this.currentBackupPath;
        }
        else
        {
            // A null destination or name is only reported. C# concatenation treats null as empty,
            // so a path is still produced.
            if (this.destinationPath == null)
            {
                Logger.alert(StringTable.Get(201406657), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
            }
            if (this.vmName == null)
            {
                Logger.alert(StringTable.Get(201406698), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
            }
            targetPath = (this.destinationPath + StringTable.Get(201406707) + this.vmName) + StringTable.Get(201406707) + this.startTime.ToString(StringTable.Get(201406475));
        }
        return targetPath;
    }

    /// <summary>
    /// Creates the backup folder and any missing parents. An existing folder is not an error for
    /// Directory.CreateDirectory. Any failure becomes BackupException code 4 with the original
    /// message.
    /// </summary>
    private void EnsureDirectory(string path)
    {
        FileLogger.Log(StringTable.Get(201406481));
        try
        {
            Directory.CreateDirectory(path);
        }
        catch (Exception exception1)
        {
            // SetProjectError records the exception in the Visual Basic Err state. Here it is then
            // wrapped and rethrown. Elsewhere a following ClearProjectError means the exception is
            // swallowed.
            ProjectData.SetProjectError(exception1);
            Exception exception = exception1;
            throw new BackupException(4, exception.Message);
        }
    }

    /// <summary>
    /// Takes the required size in kilobytes and compares it with the volume's free bytes divided by
    /// 1024. For example, 2,097,152 KB required against 1,073,741,824 free bytes (1,048,576 KB)
    /// throws BackupException code 10.
    /// </summary>
    private void CheckFreeSpace(long requiredKb)
    {
        long totalNumberOfBytes = 0L;
        long totalNumberOfFreeBytes = 0L;
        long freeBytesAvailable = 0L;
        try
        {
            // Queries the volume of destinationPath, the root, not the dated subfolder. If the
            // call itself throws, the check is silently skipped.
            GetDiskFreeSpaceEx(ref this.destinationPath, ref freeBytesAvailable, ref totalNumberOfBytes, ref totalNumberOfFreeBytes);
        }
        catch (Exception exception1)
        {
            ProjectData.SetProjectError(exception1);
            ProjectData.ClearProjectError();
            return;
        }
        // A reported free size of zero disables the check rather than failing it.
        if ((totalNumberOfFreeBytes != 0L) && (requiredKb > (totalNumberOfFreeBytes / 1024.0)))
        {
            throw new BackupException(10, StringTable.Get(201406507));
        }
    }

    /// <summary>
    /// Deletes old backups of this machine, every incomplete folder, and the skipped paths. Any
    /// single deletion that throws is ignored so the rest still run.
    /// </summary>
    private void PurgeOldBackups()
    {
        int last;
        IEnumerator enumerator = null;
        string directory;
        string incompleteDirectory;
        string skippedPath;
        FileLogger.Log(StringTable.Get(201406555) + this.versionsToKeep.ToString());
        // Lists subfolders of destination\name using a string-table search pattern. The folder
        // must exist, or Directory.GetDirectories throws before anything is deleted.
        string[] directories = Directory.GetDirectories(this.destinationPath + StringTable.Get(201406707) + this.vmName, StringTable.Get(201406572));
        ArrayList completeBackups = new ArrayList();
        ArrayList incompleteBackups = new ArrayList();
        int index = 0;
        while (index < directories.Length)
        {
            directory = directories[index];
            // A folder counts as complete when it holds a file matching a pattern built from the
            // machine name. That suffix is the same string-table suffix RunBackup uses when saving
            // the metadata XML.
            if (Directory.GetFiles(directory, StringTable.Get(201406586) + this.vmName + StringTable.Get(201407361)).Length != 0)
            {
                completeBackups.Add(directory);
            }
            else
            {
                incompleteBackups.Add(directory);
            }
            index++;
        }
        // Sorting is by full path string, so "oldest" means first in string order of the folder
        // names produced by BuildTargetPath.
        completeBackups.Sort();
        if (completeBackups.Count > this.versionsToKeep)
        {
            // Deletes the first Count - versionsToKeep entries. For example, with 5 complete
            // folders and versionsToKeep 2, last = 2, so indices 0, 1 and 2 go and two remain.
            last = (completeBackups.Count - 1) - this.versionsToKeep;
            index = 0;
            while (index <= last)
            {
                try
                {
                    FSHelper.SafeDeleteDirectory(Conversions.ToString(completeBackups[index]), true);
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    ProjectData.ClearProjectError();
                }
                index++;
            }
        }
        try
        {
            // Incomplete folders are deleted regardless of their age or of versionsToKeep.
            enumerator = incompleteBackups.GetEnumerator();
            while (enumerator.MoveNext())
            {
                incompleteDirectory = Conversions.ToString(enumerator.Current);
                try
                {
                    FSHelper.SafeDeleteDirectory(incompleteDirectory, true);
                }
                catch (Exception exception2)
                {
                    ProjectData.SetProjectError(exception2);
                    ProjectData.ClearProjectError();
                }
            }
        }
        finally
        {
            if (enumerator is IDisposable)
            {
                (enumerator as IDisposable).Dispose();
            }
        }
        // The skipped paths come from the incremental scanner, or stay empty when the scanner did
        // not run.
        List<string>.Enumerator enumerator2 = this.skippedPaths.GetEnumerator();
        try
        {
            while (enumerator2.MoveNext())
            {
                skippedPath = enumerator2.Current;
                try
                {
                    FSHelper.SafeDeleteDirectory(skippedPath, true);
                }
                catch (Exception exception3)
                {
                    ProjectData.SetProjectError(exception3);
                    ProjectData.ClearProjectError();
                }
            }
        }
        finally
        {
            enumerator2.Dispose();
        }
    }

    /// <summary>
    /// Runs one full backup job, in this order: prepare snapshots and change tracking, pick the
    /// target folder, copy non-disk files, take the job snapshot, back up the disks, then clean up,
    /// save metadata and purge. Failures during disk backup remove the job snapshot before the
    /// exception leaves.
    /// </summary>
    public void RunBackup()
    {
        VirtualMachineConfigSpec spec;
        ManagedObjectReference task;
        SnapshotInfo lastSnapshot;
        string[] backupFiles;
        string[] diskFiles = null;
        ThinDiskInfo[] disks = null;
        bool isFull;
        // Only its backup type is set below, according to the branch taken.
        BackupIniConfiguration configuration = new BackupIniConfiguration();
        this.startTime = DateTime.Now;
        this.status = StringTable.Get(201407386);
        // Starts FileSignalWaiter.WaitForSignalFile on a foreground thread. Because IsBackground
        // is false, the process cannot exit while that method is still running.
        new Thread(new ThreadStart(FileSignalWaiter.WaitForSignalFile)) { IsBackground = false }.Start();
        string inventoryPath = string.Empty;
        // On a new job currentBackupPath is still null, so this builds the folder name from the
        // start time just taken.
        this.currentBackupPath = this.BuildTargetPath();
        // Starts true. The scanner, ResetTracking and the retry logic may change it. It decides
        // whether each disk is written as Full or Incremental.
        isFull = true;
        FileLogger.Log(StringTable.Get(201407400) + this.vmName + StringTable.Get(201406665) + this.currentBackupPath);
        VirtualMachineSnapshot vm = new VirtualMachineSnapshot(this.vmName, InventoryHelper.FindByName(this.vmName));
        // A power state value of 1 aborts the job with BackupException 13 before anything on the
        // host is changed.
        if (vm.GetPowerState() == 1)
        {
            throw new BackupException(13, this.vmName);
        }
        inventoryPath = InventoryHelper.GetInventoryPath(vm.GetReference());
        if (this.ResetChangeTracking)
        {
            vm.ShutDown();
        }
        // Clears any earlier snapshots that carry the job snapshot name, the same name created
        // later and removed at the end, so only one job snapshot exists.
        if (this.UseSnapshot)
        {
            vm.LoadSnapshotTree();
            vm.RemoveSnapshotsNamed(StringTable.Get(201407421));
            Logger.message(StringTable.Get(201407432), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
        }
        // The block-level branch needs the machine to be accessible. It turns change tracking on
        // through a reconfigure task and waits for it. Templates skip the reconfigure. Other
        // machines that already have snapshots stop with BackupException 22.
        if (this.UseChangeTracking | (this.generations > 0))
        {
            if (!vm.IsAccessible())
            {
                throw new BackupException(21, string.Empty);
            }
            spec = new VirtualMachineConfigSpec();
            spec.changeTrackingEnabled = true;
            spec.changeTrackingEnabledSpecified = true;
            if (!vm.IsTemplate())
            {
                if (vm.HasSnapshots())
                {
                    throw new BackupException(22, string.Empty);
                }
                task = Launcher.Session.Client.GetService().ReconfigVM_Task(vm.GetReference(), spec);
                Launcher.Session.Helper.WaitForTask(task);
            }
            // Turns change tracking off, then on again. In power state 2, a snapshot is created
            // and removed after each switch. In other states only the two reconfigure tasks run.
            if (this.ResetTracking)
            {
                if (vm.GetPowerState() == 2)
                {
                    spec = new VirtualMachineConfigSpec();
                    spec.changeTrackingEnabled = false;
                    spec.changeTrackingEnabledSpecified = true;
                    task = Launcher.Session.Client.GetService().ReconfigVM_Task(vm.GetReference(), spec);
                    Launcher.Session.Helper.WaitForTask(task);
                    vm.CreateSnapshot(StringTable.Get(201407458), StringTable.Get(201407257), false, this.WaitForCompletion);
                    vm.RemoveSnapshotsNamed(StringTable.Get(201407458));
                    spec = new VirtualMachineConfigSpec();
                    spec.changeTrackingEnabled = true;
                    spec.changeTrackingEnabledSpecified = true;
                    task = Launcher.Session.Client.GetService().ReconfigVM_Task(vm.GetReference(), spec);
                    Launcher.Session.Helper.WaitForTask(task);
                    vm.CreateSnapshot(StringTable.Get(201407343), StringTable.Get(201407257), false, this.WaitForCompletion);
                    vm.RemoveSnapshotsNamed(StringTable.Get(201407343));
                }
                else
                {
                    spec = new VirtualMachineConfigSpec();
                    spec.changeTrackingEnabled = false;
                    spec.changeTrackingEnabledSpecified = true;
                    task = Launcher.Session.Client.GetService().ReconfigVM_Task(vm.GetReference(), spec);
                    Launcher.Session.Helper.WaitForTask(task);
                    spec = new VirtualMachineConfigSpec();
                    spec.changeTrackingEnabled = true;
                    spec.changeTrackingEnabledSpecified = true;
                    task = Launcher.Session.Client.GetService().ReconfigVM_Task(vm.GetReference(), spec);
                    Launcher.Session.Helper.WaitForTask(task);
                }
            }
        }
        // Conversion.Val reads only the first character of the API version string. For example,
        // "5.5" gives 5, so the storage refresh and a one-second pause run before file names are
        // read.
        if (Conversion.Val(Launcher.Session.Client.GetContent().about.apiVersion[0]) >= 4.0)
        {
            Launcher.Session.Client.GetService().RefreshStorageInfo(vm.GetReference());
            Thread.Sleep(1000);
        }
        if (Conversion.Val(Launcher.Session.Client.GetContent().about.apiVersion[0]) >= 4.0)
        {
            // Chooses between GetFileNames and GetSnapshotFiles based on that same first-character
            // version test.
            backupFiles = vm.GetFileNames(this.UseChangeTracking);
        }
        else
        {
            backupFiles = vm.GetSnapshotFiles();
        }
        // GetDisks returns ThinDiskInfo objects when its second argument is true and plain file
        // names when it is false. The casts here rely on that.
        if (this.UseChangeTracking | (this.generations > 0))
        {
            disks = (ThinDiskInfo[])vm.GetDisks(this.diskFilter, true);
        }
        else
        {
            diskFiles = (string[])vm.GetDisks(this.diskFilter, false);
        }
        // Copies job state into IncrementalBackupScanner, runs Scan, and then reads back every
        // field it passed in. The scanner may change the root, target folder, timestamp, skipped
        // list, full flag, disk list and machine name.
        if ((this.generations > 0) & !this.ResetTracking)
        {
            IncrementalBackupScanner scanner = new IncrementalBackupScanner();
            scanner.MinValidDisks = this.generations;
            scanner.RootPath = this.destinationPath;
            scanner.CurrentBackupPath = this.currentBackupPath;
            scanner.BackupTimestamp = this.startTime;
            scanner.SkippedPaths = this.skippedPaths;
            scanner.IsFullBackup = isFull;
            scanner.Disks = disks;
            scanner.VmName = this.vmName;
            if (Conversions.ToBoolean(scanner.Scan()))
            {
                isFull = true;
                this.currentBackupPath = this.BuildTargetPath();
            }
            this.destinationPath = scanner.RootPath;
            this.currentBackupPath = scanner.CurrentBackupPath;
            this.startTime = scanner.BackupTimestamp;
            this.skippedPaths = scanner.SkippedPaths;
            isFull = scanner.IsFullBackup;
            disks = scanner.Disks;
            this.vmName = scanner.VmName;
            if (this.skippedPaths.Count > 0)
            {
                FileLogger.Log(StringTable.Get(201407114) + Conversions.ToString(202));
            }
        }
        // ResetTracking always produces a full backup, whatever the scanner decided.
        if (this.ResetTracking)
        {
            isFull = true;
        }
        Logger.message(StringTable.Get(201407135) + this.currentBackupPath, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
        // The target folder must exist before the first copy into it.
        this.EnsureDirectory(this.currentBackupPath);
        // The full-capacity check applies only to a standard file copy. The block-level branch
        // checks each disk's byte total just before transferring it.
        if (!this.UseChangeTracking && !this.UseFlatCopy)
        {
            this.CheckFreeSpace(vm.GetTotalCapacityInKb());
        }
        Logger.message(StringTable.Get(201407165), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
        // Copies the non-disk files first and records each of them in the metadata store.
        BackupRegistry.CopyFiles(backupFiles, this.currentBackupPath, inventoryPath, this.UseFlatCopy, false);
        foreach (string backupFile in backupFiles)
        {
            this.dataStore.AddPathRow(backupFile, inventoryPath);
        }
        // The job snapshot is taken after the non-disk copy. The block-level branch reads its
        // devices and the file-copy branch relies on it.
        if (this.UseSnapshot)
        {
            Logger.message(StringTable.Get(201407168), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
            vm.CreateSnapshot(StringTable.Get(201407421), StringTable.Get(201407202), false, this.WaitForCompletion);
        }
        // Reads the devices of the last entry in vm.Snapshots. For each disk with one of the
        // listed backing types, it takes one late-bound property as the change id. It follows a
        // second property while non-null to reach the end of the backing chain, and hashes a third
        // property of that final backing. Every ThinDiskInfo whose hash matches gets that change
        // id.
        if (this.UseChangeTracking | (this.generations > 0))
        {
            configuration.bckType = BackupIniConfiguration.BackupType.ChangedBlocks;
            lastSnapshot = (SnapshotInfo)vm.Snapshots[vm.Snapshots.Count - 1];
            foreach (VirtualDevice snapshotDevice in (IEnumerable)Launcher.Session.Helper.GetProperty(lastSnapshot.GetSnapshotReference(), StringTable.Get(201407006)))
            {
                if (snapshotDevice is VirtualDisk)
                {
                    object backing = null;
                    if (snapshotDevice.backing is VirtualDiskFlatVer2BackingInfo)
                    {
                        Logger.message(StringTable.Get(201407037), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    if (snapshotDevice.backing is VirtualDiskFlatVer1BackingInfo)
                    {
                        Logger.message(StringTable.Get(201407086), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    if (snapshotDevice.backing is VirtualDiskPartitionedRawDiskVer2BackingInfo)
                    {
                        Logger.message(StringTable.Get(201405851), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    if (snapshotDevice.backing is VirtualDiskRawDiskMappingVer1BackingInfo)
                    {
                        Logger.message(StringTable.Get(201405914), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    if (snapshotDevice.backing is VirtualDiskRawDiskVer2BackingInfo)
                    {
                        Logger.message(StringTable.Get(201405721), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    if (snapshotDevice.backing is VirtualDiskSparseVer1BackingInfo)
                    {
                        Logger.message(StringTable.Get(201405767), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    if (snapshotDevice.backing is VirtualDiskSparseVer2BackingInfo)
                    {
                        Logger.message(StringTable.Get(201405810), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        backing = snapshotDevice.backing;
                    }
                    // A disk with an unlisted backing type keeps backing null and is skipped.
                    // Errors while reading one disk are logged and the next disk is tried.
                    try
                    {
                        if (backing != null)
                        {
                            string changeId = Conversions.ToString(NewLateBinding.LateGet(backing, null, StringTable.Get(201405625), new object[0], null, null, null));
                            while (NewLateBinding.LateGet(backing, null, StringTable.Get(201405646), new object[0], null, null, null) != null)
                            {
                                backing = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(backing, null, StringTable.Get(201405646), new object[0], null, null, null));
                            }
                            foreach (ThinDiskInfo thinDisk in disks)
                            {
                                string fileHash = HashHelper.EncryptMD5standardAlberto(Conversions.ToString(NewLateBinding.LateGet(backing, null, StringTable.Get(201405661), new object[0], null, null, null)), false);
                                if (Operators.CompareString(thinDisk.hash, fileHash, false) == 0)
                                {
                                    thinDisk.changeId = changeId;
                                }
                            }
                        }
                    }
                    catch (Exception backingException)
                    {
                        ProjectData.SetProjectError(backingException);
                        Logger.error(((StringTable.Get(201405650) + snapshotDevice.backing.GetType().Name) + StringTable.Get(201405440)) + backingException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            Logger.message(StringTable.Get(201405466), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
            // Opens the ESXi connection for this machine. On failure it closes the connection,
            // removes the last snapshot if snapshots are in use, and throws BackupException 23.
            this.esxi = new ESXiClass(this.hostName);
            try
            {
                Logger.message(StringTable.Get(201405493), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                this.esxi.InitializeConnection(vm.VmReference.Value, null, this.userName, this.password, this.serverThumbprint, true, 1u, 0u, string.Empty);
            }
            catch (Exception connectException)
            {
                ProjectData.SetProjectError(connectException);
                Logger.error(StringTable.Get(201405526) + connectException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                this.esxi.CloseConnection();
                if (this.UseSnapshot)
                {
                    vm.RemoveLastSnapshot();
                }
                throw new BackupException(23, connectException.Message);
            }
            // Progress and abort handling start only once the connection exists.
            this.esxi.ClassEvent += new EventHandler<ClassEventArgs>(this.OnProgress);
            try
            {
                // Outer retry loop. restart leaves the disk loops after a failed area query has
                // changed mode. retry repeats the disk list. doneDisk drops the disk finished last
                // from that list. firstPass stays true until the first successful area query.
                bool firstPass = true;
                bool retry = false;
                bool restart;
                ThinDiskInfo doneDisk = null;
                do
                {
                    restart = false;
                    // Removes the disk recorded in doneDisk by comparing hash codes. It then
                    // resets the mode to Incremental for the remaining disks.
                    if (doneDisk != null)
                    {
                        List<ThinDiskInfo> remainingDisks = new List<ThinDiskInfo>();
                        foreach (ThinDiskInfo candidate in disks)
                        {
                            if (candidate.GetHashCode() != doneDisk.GetHashCode())
                            {
                                remainingDisks.Add(candidate);
                            }
                        }
                        disks = remainingDisks.ToArray();
                        this.mode = BackupMode.Incremental;
                        doneDisk = null;
                    }
                    // After falling back to AllAllocated, the folder name is rebuilt from the
                    // start time. If it differs from the current folder, the folder is moved so
                    // the data lands under the rebuilt name.
                    if ((this.mode == BackupMode.AllAllocated) & !firstPass)
                    {
                        Logger.message(StringTable.Get(201405559), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        string previousPath = this.currentBackupPath;
                        this.currentBackupPath = string.Empty;
                        Logger.message(StringTable.Get(201406363), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        this.currentBackupPath = this.BuildTargetPath();
                        if (Operators.CompareString(previousPath, this.currentBackupPath, false) != 0)
                        {
                            Logger.message(((StringTable.Get(201406393) + previousPath) + StringTable.Get(201406425)) + this.currentBackupPath, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            Directory.Move(previousPath, this.currentBackupPath);
                        }
                    }
                    foreach (ThinDiskInfo disk in disks)
                    {
                        Logger.message(StringTable.Get(201406418) + disk.diskName, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        // Opens the source disk for backup. The output file is the part of
                        // disk.path after the last string-table separator. If the separator is
                        // absent, LastIndexOf returns -1 and the whole path is used.
                        IntPtr handle = this.esxi.InitDisk(disk.path, Path.Combine(this.currentBackupPath, disk.path.Substring(disk.path.LastIndexOf(StringTable.Get(201406448)) + 1)), Operation.Backup, disk.hash);
                        DiskChangeInfo changeInfo = null;
                        // offset walks the disk: each query returns areas starting at offset. The
                        // loop repeats until the next offset reaches the disk capacity.
                        long offset = 0L;
                        Logger.message(StringTable.Get(201406216), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        long diskCapacity = this.esxi.GetDiskSize(handle);
                        this.esxi.InitializeSectorsCount();
                        do
                        {
                            Logger.message(StringTable.Get(201406252), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            BackupConfiguration diskConfiguration = new BackupConfiguration();
                            switch (this.mode)
                            {
                                // Full mode describes the whole disk as one area from 0 to
                                // capacity. The inner loop ends after a single iteration.
                                case BackupMode.Full:
                                    Logger.message(StringTable.Get(201406271), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                    diskConfiguration.changedAreas.Add(new ChangedArea(0L, diskCapacity));
                                    if (!firstPass)
                                    {
                                        isFull = true;
                                    }
                                    disk.oldChangeId = StringTable.Get(201407873);
                                    retry = false;
                                    break;
                                // AllAllocated queries with the same fixed string-table change id
                                // that Full stores as oldChangeId. If the query fails, the job
                                // drops to Full, closes the disk and restarts the disk loop.
                                case BackupMode.AllAllocated:
                                    try
                                    {
                                        Logger.message(StringTable.Get(201406310), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        changeInfo = this.QueryChangedAreas(vm.GetReference(), lastSnapshot.SnapshotReference, disk.key, offset, StringTable.Get(201407873));
                                        disk.oldChangeId = StringTable.Get(201407873);
                                        retry = false;
                                        FileLogger.Log(StringTable.Get(201407114) + Conversions.ToString(204) + StringTable.Get(201406665) + diskConfiguration.diskFileName);
                                    }
                                    catch (Exception queryException)
                                    {
                                        ProjectData.SetProjectError(queryException);
                                        Logger.alert(StringTable.Get(201406104) + queryException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        retry = true;
                                        this.mode = BackupMode.Full;
                                        this.esxi.CloseDisk(handle);
                                        ProjectData.ClearProjectError();
                                        restart = true;
                                        // This break leaves only the switch. The restart check
                                        // after it then leaves the inner loop and the disk loop.
                                        break;
                                    }
                                    if (changeInfo.changedArea != null)
                                    {
                                        foreach (DiskChangeExtent extent in changeInfo.changedArea)
                                        {
                                            diskConfiguration.changedAreas.Add(new ChangedArea(extent.start, extent.length));
                                        }
                                    }
                                    if (!firstPass)
                                    {
                                        isFull = true;
                                    }
                                    break;
                                // Incremental queries from disk.oldChangeId, or from the fixed
                                // change id when isFull is set.
                                case BackupMode.Incremental:
                                    try
                                    {
                                        Logger.message(StringTable.Get(201406134), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        changeInfo = this.QueryChangedAreas(vm.GetReference(), lastSnapshot.SnapshotReference, disk.key, offset, isFull ? StringTable.Get(201407873) : disk.oldChangeId);
                                    }
                                    catch (Exception queryException)
                                    {
                                        ProjectData.SetProjectError(queryException);
                                        Logger.alert(StringTable.Get(201406104) + queryException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        retry = true;
                                        // When the query fails, the next mode is AllAllocated if
                                        // there is more than one snapshot or ResetTracking is on.
                                        // Otherwise, on the first pass it is Failed and
                                        // EmptyException is thrown; on later passes it is
                                        // AllAllocated.
                                        if ((vm.Snapshots.Count > 1) | this.ResetTracking)
                                        {
                                            this.mode = BackupMode.AllAllocated;
                                        }
                                        else
                                        {
                                            if (firstPass)
                                            {
                                                this.mode = BackupMode.Failed;
                                                throw new EmptyException();
                                            }
                                            this.mode = BackupMode.AllAllocated;
                                        }
                                        this.esxi.CloseDisk(handle);
                                        ProjectData.ClearProjectError();
                                        restart = true;
                                        break;
                                    }
                                    if (changeInfo.changedArea != null)
                                    {
                                        foreach (DiskChangeExtent extent in changeInfo.changedArea)
                                        {
                                            diskConfiguration.changedAreas.Add(new ChangedArea(extent.start, extent.length));
                                        }
                                    }
                                    break;
                                // Failed mode is terminal. Reaching it stops the job through the
                                // EmptyException handler.
                                case BackupMode.Failed:
                                    throw new EmptyException();
                            }
                            if (restart)
                            {
                                break;
                            }
                            // Reached only after a successful area query, so later failures take
                            // the non-first-pass branches.
                            firstPass = false;
                            // Null disk fields are only reported. The values are still copied into
                            // the disk configuration as they are.
                            if (disk.path == null)
                            {
                                Logger.alert(StringTable.Get(201406162), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            }
                            diskConfiguration.path = disk.path;
                            if (disk.hash == null)
                            {
                                Logger.alert(StringTable.Get(201405960), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            }
                            diskConfiguration.diskHash = disk.hash;
                            if (disk.diskName == null)
                            {
                                Logger.alert(StringTable.Get(201405990), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            }
                            diskConfiguration.diskFileName = disk.diskName;
                            if (disk.oldChangeId == null)
                            {
                                Logger.alert(StringTable.Get(201406043), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            }
                            diskConfiguration.oldChangeId = disk.oldChangeId;
                            if (disk.changeId == null)
                            {
                                Logger.alert(StringTable.Get(201404808), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            }
                            diskConfiguration.changeId = disk.changeId;
                            diskConfiguration.capacity = diskCapacity;
                            // Every disk of the job is marked Full or Incremental from the single
                            // isFull flag.
                            diskConfiguration.type = isFull ? Virtualization.ESXi.BackupType.Full : Virtualization.ESXi.BackupType.Incremental;
                            if (vm == null)
                            {
                                Logger.alert(StringTable.Get(201404861), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            }
                            // Probes the machine's device property. If it is null or the read
                            // throws, the session is reconnected, with disconnect errors ignored,
                            // before the device list is read again.
                            try
                            {
                                if (RuntimeHelpers.GetObjectValue(Launcher.Session.Helper.GetProperty(vm.GetReference(), StringTable.Get(201407006))) == null)
                                {
                                    throw new Exception(StringTable.Get(201404900));
                                }
                            }
                            catch (Exception propertyException)
                            {
                                ProjectData.SetProjectError(propertyException);
                                try
                                {
                                    Launcher.Session.Client.Disconnect();
                                }
                                catch (Exception disconnectException)
                                {
                                    ProjectData.SetProjectError(disconnectException);
                                    ProjectData.ClearProjectError();
                                }
                                Launcher.Session.Client.Connect();
                                ProjectData.ClearProjectError();
                            }
                            // Finds the virtual disk whose key matches this disk and copies its
                            // controller key, device key and unit number into the configuration.
                            foreach (VirtualDevice device in (IEnumerable)Launcher.Session.Helper.GetProperty(vm.GetReference(), StringTable.Get(201407006)))
                            {
                                if (device is VirtualDisk)
                                {
                                    VirtualDisk virtualDisk = (VirtualDisk)device;
                                    if (virtualDisk.key == disk.key)
                                    {
                                        if (disk.unitNumber == null)
                                        {
                                            Logger.alert(StringTable.Get(201404694), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        }
                                        string[] messageParts = new string[] { StringTable.Get(201404731), disk.key.ToString(), StringTable.Get(201406448), disk.unitNumber, StringTable.Get(201404764), virtualDisk.key.ToString(), StringTable.Get(201406448), virtualDisk.unitNumber.ToString() };
                                        Logger.message(string.Concat(messageParts), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        diskConfiguration.controllerKey = virtualDisk.controllerKey;
                                        diskConfiguration.deviceKey = virtualDisk.key;
                                        diskConfiguration.unitNumber = virtualDisk.unitNumber;
                                        if (virtualDisk.backing == null)
                                        {
                                            Logger.message(StringTable.Get(201404775) + (((device.deviceInfo != null) && (device.deviceInfo.label != null)) ? device.deviceInfo.label : StringTable.Get(201404554)) + StringTable.Get(201404587), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        }
                                        // Only a FlatVer2 backing gives a real thin-provisioning
                                        // flag. Any other or missing backing is treated as thin.
                                        if ((virtualDisk.backing != null) && (virtualDisk.backing is VirtualDiskFlatVer2BackingInfo))
                                        {
                                            VirtualDiskFlatVer2BackingInfo flatBacking = (VirtualDiskFlatVer2BackingInfo)virtualDisk.backing;
                                            diskConfiguration.thinProvisioned = flatBacking.thinProvisioned;
                                        }
                                        else
                                        {
                                            if (virtualDisk.backing == null)
                                            {
                                                Logger.message(StringTable.Get(201404603), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                            }
                                            diskConfiguration.thinProvisioned = true;
                                        }
                                        diskConfiguration.controller = ControllerType.Unknown;
                                        // Scans every device for the controller that owns this
                                        // disk. Each supported controller type sets the controller
                                        // kind and bus number. If none matches, the controller
                                        // stays Unknown and an alert is logged.
                                        foreach (VirtualDevice controllerDevice in (IEnumerable)Launcher.Session.Helper.GetProperty(vm.GetReference(), StringTable.Get(201407006)))
                                        {
                                            if (controllerDevice is VirtualIDEController)
                                            {
                                                Logger.message(StringTable.Get(201404636), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                                VirtualIDEController ideController = (VirtualIDEController)controllerDevice;
                                                if (ideController.key == virtualDisk.controllerKey)
                                                {
                                                    diskConfiguration.controller = ControllerType.IDE;
                                                    diskConfiguration.busNumber = ideController.busNumber;
                                                }
                                            }
                                            if (controllerDevice is VirtualBusLogicController)
                                            {
                                                Logger.message(StringTable.Get(201404641), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                                VirtualBusLogicController busLogicController = (VirtualBusLogicController)controllerDevice;
                                                if (busLogicController.key == virtualDisk.controllerKey)
                                                {
                                                    diskConfiguration.controller = ControllerType.BusLogic;
                                                    diskConfiguration.busNumber = busLogicController.busNumber;
                                                }
                                            }
                                            if (controllerDevice is VirtualLsiLogicController)
                                            {
                                                Logger.message(StringTable.Get(201404416), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                                VirtualLsiLogicController lsiLogicController = (VirtualLsiLogicController)controllerDevice;
                                                if (lsiLogicController.key == virtualDisk.controllerKey)
                                                {
                                                    diskConfiguration.controller = ControllerType.LsiLogic;
                                                    diskConfiguration.busNumber = lsiLogicController.busNumber;
                                                }
                                            }
                                            if (controllerDevice is VirtualLsiLogicSASController)
                                            {
                                                Logger.message(StringTable.Get(201404451), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                                VirtualLsiLogicSASController lsiLogicSasController = (VirtualLsiLogicSASController)controllerDevice;
                                                if (lsiLogicSasController.key == virtualDisk.controllerKey)
                                                {
                                                    diskConfiguration.controller = ControllerType.LsiLogicSAS;
                                                    diskConfiguration.busNumber = lsiLogicSasController.busNumber;
                                                }
                                            }
                                            if (controllerDevice is ParaVirtualSCSIController)
                                            {
                                                Logger.message(StringTable.Get(201404510), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                                ParaVirtualSCSIController paraVirtualController = (ParaVirtualSCSIController)controllerDevice;
                                                if (paraVirtualController.key == virtualDisk.controllerKey)
                                                {
                                                    diskConfiguration.controller = ControllerType.ParaVirtual;
                                                    diskConfiguration.busNumber = paraVirtualController.busNumber;
                                                }
                                            }
                                        }
                                        if (diskConfiguration.controller == ControllerType.Unknown)
                                        {
                                            Logger.alert(StringTable.Get(201404537), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                        }
                                    }
                                }
                            }
                            // Registers the areas for this disk. totalBytes holds the value
                            // returned by the last call and later drives progress and the
                            // free-space check.
                            this.totalBytes = this.esxi.AddDiskSectorInfo(diskConfiguration, handle);
                            if (this.mode == BackupMode.Full)
                            {
                                FileLogger.Log(StringTable.Get(201407114) + Conversions.ToString(203) + StringTable.Get(201406665) + diskConfiguration.diskFileName);
                                break;
                            }
                            // The next query starts where the returned block ends, and checked
                            // arithmetic throws on overflow. For example, a start of 0 and a
                            // length of 1 GiB on a 4 GiB disk gives offset 1 GiB, so the loop
                            // continues.
                            offset = checked(changeInfo.startOffset + changeInfo.length);
                        }
                        while (offset < diskCapacity);
                        if (restart)
                        {
                            break;
                        }
                        Logger.message(StringTable.Get(201405315), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        // Converts bytes to kilobytes with Math.Round, which rounds halves to
                        // even. For example, 1,536 bytes is 1.5 and becomes 2, while 2,560 bytes
                        // is 2.5 and also becomes 2.
                        this.CheckFreeSpace(checked((long)Math.Round(this.totalBytes / 1024.0)));
                        string diskCountText = StringTable.Get(201405344);
                        FileLogger.Log(diskCountText + this.esxi.GetDiskCount().ToString() + StringTable.Get(201406665) + disk.path);
                        // The progress file is named after the disk hash in the backup folder. It
                        // starts at zero and OnProgress updates it during BackupDisk.
                        string archivePath = Path.Combine(this.currentBackupPath, disk.hash + StringTable.Get(201405365));
                        this.progressFile = archivePath;
                        FileLogger.LogProgress(archivePath, 0L, this.totalBytes);
                        this.isTransferring = true;
                        try
                        {
                            Logger.message(StringTable.Get(201405385), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            this.esxi.BackupDisk(handle);
                        }
                        catch (Exception backupException)
                        {
                            // A failed transfer becomes CancelledException when the cancel flag is
                            // on. Otherwise it ends the job unless IsFullMatch accepts disk.path,
                            // in which case the error is logged and the disk is treated as done.
                            ProjectData.SetProjectError(backupException);
                            if (RuntimeFlags.IsEnabled)
                            {
                                throw new CancelledException();
                            }
                            if (!this.IsFullMatch(disk.path))
                            {
                                string failureMessage = StringTable.Get(201405399);
                                Logger.error(StringTable.Get(201405238) + backupException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                                throw new Exception(failureMessage);
                            }
                            Logger.error(StringTable.Get(201405298) + backupException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                            ProjectData.ClearProjectError();
                        }
                        this.isTransferring = false;
                        // Recording the disk here lets a later retry pass skip it. Consolidation
                        // and the final 100% progress line follow.
                        doneDisk = disk;
                        Logger.message(StringTable.Get(201405073), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                        this.esxi.ConsolidateDisk(handle);
                        FileLogger.LogProgress(archivePath, this.totalBytes, this.totalBytes);
                    }
                }
                while (retry);
            }
            catch (CancelledException cancelled)
            {
                ProjectData.SetProjectError(cancelled);
                Logger.message(StringTable.Get(201405131), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                try
                {
                    this.esxi.CloseConnection();
                }
                catch (Exception closeException)
                {
                    ProjectData.SetProjectError(closeException);
                    ProjectData.ClearProjectError();
                }
                if (this.UseSnapshot)
                {
                    Launcher.Session.Client.Connect();
                    vm.RemoveLastSnapshot();
                    try
                    {
                        vm.LoadSnapshotTree();
                        vm.RemoveSnapshotsNamed(StringTable.Get(201407421));
                        Logger.message(StringTable.Get(201405136), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                    }
                    catch (Exception cleanupException)
                    {
                        ProjectData.SetProjectError(cleanupException);
                        ProjectData.ClearProjectError();
                    }
                    Launcher.Session.Client.Disconnect();
                }
                throw cancelled;
            }
            catch (EmptyException unavailable)
            {
                ProjectData.SetProjectError(unavailable);
                Logger.message(StringTable.Get(201404938), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                try
                {
                    this.esxi.CloseConnection();
                }
                catch (Exception closeException)
                {
                    ProjectData.SetProjectError(closeException);
                    Logger.message(StringTable.Get(201404973), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                    ProjectData.ClearProjectError();
                }
                if (this.UseSnapshot)
                {
                    Launcher.Session.Client.Connect();
                    vm.RemoveLastSnapshot();
                    try
                    {
                        vm.LoadSnapshotTree();
                        vm.RemoveSnapshotsNamed(StringTable.Get(201407421));
                        Logger.message(StringTable.Get(201405007), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                    }
                    catch (Exception cleanupException)
                    {
                        ProjectData.SetProjectError(cleanupException);
                        ProjectData.ClearProjectError();
                    }
                    Launcher.Session.Client.Disconnect();
                }
                throw unavailable;
            }
            catch (Exception failure)
            {
                ProjectData.SetProjectError(failure);
                Logger.error(StringTable.Get(201405025) + failure.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                try
                {
                    this.esxi.CloseConnection();
                }
                catch (Exception closeException)
                {
                    ProjectData.SetProjectError(closeException);
                    Logger.message(StringTable.Get(201403786), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                    ProjectData.ClearProjectError();
                }
                if (this.UseSnapshot)
                {
                    Launcher.Session.Client.Connect();
                    vm.RemoveLastSnapshot();
                    try
                    {
                        vm.LoadSnapshotTree();
                        vm.RemoveSnapshotsNamed(StringTable.Get(201407421));
                        Logger.message(StringTable.Get(201403812), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                    }
                    catch (Exception cleanupException)
                    {
                        ProjectData.SetProjectError(cleanupException);
                        ProjectData.ClearProjectError();
                    }
                    Launcher.Session.Client.Disconnect();
                }
                throw new BackupException(23, failure.Message);
            }
            // Reached only when every disk finished without an escaping exception.
            this.esxi.CloseConnection();
        }
        else
        {
            // File-copy branch: the session is disconnected before the disk files are copied. The
            // copy call gets true as its last argument, where the non-disk copy got false.
            Launcher.Session.Client.Disconnect();
            if (this.UseFlatCopy)
            {
                configuration.bckType = BackupIniConfiguration.BackupType.FlatCopy;
            }
            else
            {
                configuration.bckType = BackupIniConfiguration.BackupType.Standard;
            }
            try
            {
                Logger.message(StringTable.Get(201403870), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                BackupRegistry.CopyFiles(diskFiles, this.currentBackupPath, inventoryPath, this.UseFlatCopy, true);
            }
            catch (Exception copyException)
            {
                ProjectData.SetProjectError(copyException);
                Logger.error(StringTable.Get(201403876) + copyException.Message, ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                if (this.UseSnapshot)
                {
                    try
                    {
                        Launcher.Session.Client.Connect();
                    }
                    catch (Exception connectException)
                    {
                        ProjectData.SetProjectError(connectException);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        vm.RemoveLastSnapshot();
                    }
                    catch (Exception removeException)
                    {
                        ProjectData.SetProjectError(removeException);
                        ProjectData.ClearProjectError();
                    }
                }
                try
                {
                    vm.LoadSnapshotTree();
                    vm.RemoveSnapshotsNamed(StringTable.Get(201407421));
                    Logger.message(StringTable.Get(201403656), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                }
                catch (Exception cleanupException)
                {
                    ProjectData.SetProjectError(cleanupException);
                    ProjectData.ClearProjectError();
                }
                throw;
            }
            foreach (string diskFile in diskFiles)
            {
                this.dataStore.AddPathRow(diskFile, inventoryPath);
            }
        }
        // Reconnects for the final steps, since the file-copy branch left the session
        // disconnected.
        Launcher.Session.Client.Connect();
        if (this.UseSnapshot)
        {
            vm.RemoveLastSnapshot();
            vm.LoadSnapshotTree();
            vm.RemoveSnapshotsNamed(StringTable.Get(201407421));
            Logger.message(StringTable.Get(201403682), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
        }
        if (this.RunCleanup)
        {
            vm.PowerOn();
        }
        // Metadata holds the server's full name, the machine UUID and the flat-copy flag. It is
        // saved as XML inside the backup folder before older backups are purged.
        this.dataStore.AddTimestampedRow(Launcher.Session.Client.GetContent().about.fullName, vm.GetUuid(), this.UseFlatCopy);
        this.dataStore.SaveXml(this.currentBackupPath + StringTable.Get(201403732) + this.vmName + StringTable.Get(201407361));
        this.PurgeOldBackups();
        // End time and final status are set only after purging succeeds. Any earlier exception
        // leaves the start status in place.
        this.endTime = DateTime.Now;
        this.status = StringTable.Get(201403746);
    }

    /// <summary>
    /// Returns true when the number of matches of the string-table pattern equals the string's
    /// length. For example, "abc" needs exactly three matches.
    /// </summary>
    public bool IsFullMatch(string value)
    {
        Regex regex = new Regex(StringTable.Get(201403763));
        return regex.Matches(value).Count.Equals(value.Length);
    }

    /// <summary>
    /// Wraps QueryChangedDiskAreas. When the error message contains a string-table marker, it
    /// reconnects once and repeats the same query, and a second failure propagates. Every other
    /// error is rethrown unchanged.
    /// </summary>
    public DiskChangeInfo QueryChangedAreas(ManagedObjectReference vmReference, ManagedObjectReference snapshotReference, int deviceKey, long startOffset, string changeId)
    {
        DiskChangeInfo info;
        try
        {
            info = Launcher.Session.Client.GetService().QueryChangedDiskAreas(vmReference, snapshotReference, deviceKey, startOffset, changeId);
        }
        catch (Exception exception1)
        {
            ProjectData.SetProjectError(exception1);
            Exception exception = exception1;
            if (exception.Message.Contains(StringTable.Get(201403564)))
            {
                Logger.message(StringTable.Get(201403589), ServiceEvent.disableSuccessfulConfigMessages, string.Empty);
                try
                {
                    Launcher.Session.Client.Disconnect();
                }
                catch (Exception exception2)
                {
                    ProjectData.SetProjectError(exception2);
                    ProjectData.ClearProjectError();
                }
                Launcher.Session.Client.Connect();
                info = Launcher.Session.Client.GetService().QueryChangedDiskAreas(vmReference, snapshotReference, deviceKey, startOffset, changeId);
                ProjectData.ClearProjectError();
                return info;
            }
            throw exception;
        }
        return info;
    }
}
