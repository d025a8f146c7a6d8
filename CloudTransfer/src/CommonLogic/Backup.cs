using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Alphaleonis.Win32.Vss;
using CommonLogic.Components.Backup.Enums;
using CommonLogic.Components.FileSystem;
using CommonLogic.Const;
using Virtualization.HyperV;

namespace CommonLogic.Components.Backup.Enums
{
    // Where a backup runs from: the program's window or its command line.
    public enum GUI
    {
        window,
        commandLine
    }

    public enum BackupLocation
    {
        local,
        remote
    }
}

namespace CommonLogic.Components.Backup
{
    /// <summary>
    /// How a backup runs: from the window or the command line, and where its source and its
    /// destination are.
    /// </summary>
    public class BackupGlobalSettings
    {
        public BackupGlobalSettings(GUI mode, BackupLocation source, BackupLocation destination)
        {
            Mode = mode;
            Source = source;
            Destination = destination;
        }

        public GUI Mode { get; }
        public BackupLocation Source { get; }
        public BackupLocation Destination { get; }
    }

    /// <summary>
    /// Copies Hyper-V machines (configuration and disks) out of shadow copies of their volumes
    /// into path\machine name\backup time, reporting through the log under UID. The copy can be
    /// paused (paused, pauseSemaphore) and aborted; localBackupFileList tells each file copied or not.
    /// </summary>
    public class HyperVBackupVSS
    {
        public const string TimeFormat = "yyyy-MM-dd_HH-mm-ss";

        public HyperVBackupVSS(string uid, bool aborted)
        {
            UID = uid;
            this.aborted = aborted;
        }

        public string UID { get; set; }
        public bool aborted { get; set; }
        public bool paused { get; set; }
        // Backups kept per machine (0 or less: all).
        public int backupToSave { get; set; }
        public Semaphore pauseSemaphore { get; } = new Semaphore(0, 1);
        public Dictionary<string, bool> localBackupFileList { get; private set; } = new Dictionary<string, bool>();

        public void backupHyperV(List<VirtualMachine> machines, string path, VssBackupType type, BackupGlobalSettings settings)
        {
            localBackupFileList = new Dictionary<string, bool>();
            string time = DateTime.Now.ToString(TimeFormat);
            Logger.message("Backup " + type + " of " + machines.Count + " machine(s) to " + path, ServiceEvent.status, UID);
            foreach (VirtualMachine vm in machines)
            {
                if (aborted)
                {
                    Logger.message(vm.Name, ServiceEvent.aborted, UID);
                    return;
                }
                string destination = Path.Combine(path, vm.Name, time);
                Logger.message(vm.Name, ServiceEvent.vmStarted, UID);
                Logger.message(destination, ServiceEvent.vmDestination, UID);
                List<string> files = new[] { vm.XmlPath }.Concat(vm.hdList.Where(d => d.enabledForBackup && d.driveType == VirtualHD.DriveType.HardDisk).Select(d => d.path))
                    .Where(f => !string.IsNullOrEmpty(f)).ToList();
                BackupFiles(files, destination);
                Logger.message(vm.Name, ServiceEvent.vmCompleted, UID);
                DeleteOldBackups(path, vm.Name, null);
            }
        }

        private void BackupFiles(List<string> files, string destination)
        {
            using (IVssBackupComponents vss = VssUtils.LoadImplementation().CreateVssBackupComponents())
            {
                Guid set = vss.StartSnapshotSet();
                var snapshots = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
                foreach (string volume in files.Select(Path.GetPathRoot).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    snapshots[volume] = vss.AddToSnapshotSet(volume);
                }
                vss.DoSnapshotSet();
                try
                {
                    Directory.CreateDirectory(destination);
                    foreach (string file in files)
                    {
                        if (aborted)
                        {
                            return;
                        }
                        WaitIfPaused();
                        string root = Path.GetPathRoot(file);
                        string source = Path.Combine(vss.GetSnapshotProperties(snapshots[root]).SnapshotDeviceObject, file.Substring(root.Length));
                        string target = Path.Combine(destination, Path.GetFileName(file));
                        Logger.message(Path.GetFileName(file), ServiceEvent.fileName, UID);
                        Logger.message(string.Empty, ServiceEvent.fileStarted, UID);
                        try
                        {
                            File.Copy(source, target, true);
                            Logger.message(new FileInfo(target).Length.ToString(), ServiceEvent.fileSize, UID);
                            Logger.message(Path.GetFileName(file), ServiceEvent.fileCompleted, UID);
                            localBackupFileList[target] = true;
                        }
                        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                        {
                            Logger.error(file + ": " + e.Message, ServiceEvent.error, UID);
                            localBackupFileList[target] = false;
                        }
                    }
                }
                finally
                {
                    vss.DeleteSnapshotSet(set, true);
                }
            }
        }

        private void WaitIfPaused()
        {
            if (paused)
            {
                Logger.message(string.Empty, ServiceEvent.paused, UID);
                pauseSemaphore.WaitOne();
                paused = false;
                Logger.message(string.Empty, ServiceEvent.resumed, UID);
            }
        }

        /// <summary>
        /// Keeps the newest backupToSave backup folders of the machine (path\vmFolder\time) and
        /// deletes the older ones with their info files (named like infoFile, with their time).
        /// </summary>
        public void DeleteOldBackups(string path, string vmFolder, string infoFile)
        {
            string folder = Path.Combine(path, vmFolder);
            if (backupToSave <= 0 || !Directory.Exists(folder))
            {
                return;
            }
            string infoSuffix = infoFile == null ? null : Path.GetFileName(infoFile).Substring(Math.Min(TimeFormat.Length, Path.GetFileName(infoFile).Length));
            foreach (string old in Directory.GetDirectories(folder).OrderByDescending(d => d, StringComparer.Ordinal).Skip(backupToSave))
            {
                FSHelper.SafeDeleteDirectory(old, true);
                if (!string.IsNullOrEmpty(infoSuffix))
                {
                    FSHelper.SafeDeleteFile(old + infoSuffix);
                }
            }
        }
    }

    public static class BackupCleaner
    {
        /// <summary>
        /// Removes the backup folders of a machine that hold no file (left by a failed backup).
        /// </summary>
        public static void CleanBackupFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string backup in Directory.GetDirectories(folder))
            {
                if (!Directory.EnumerateFiles(backup, "*", SearchOption.AllDirectories).Any())
                {
                    FSHelper.SafeDeleteDirectory(backup, true);
                }
            }
        }
    }

    /// <summary>
    /// Fills the variables of a backup path: %VM% (the machine, VM) and %TIME% (the backup's time,
    /// fixed when the parser is made).
    /// </summary>
    public class PathParser
    {
        private readonly DateTime _time = DateTime.Now;

        public string VM { get; set; }

        public string ParsePath(string path)
        {
            return path.Replace("%VM%", VM ?? string.Empty).Replace("%TIME%", GetCurrentTime(HyperVBackupVSS.TimeFormat));
        }

        public string GetCurrentTime(string format)
        {
            return _time.ToString(format);
        }
    }
}

namespace CommonLogic.Components.FileSystem
{
    /// <summary>
    /// Deletes that log a failure instead of throwing.
    /// </summary>
    public static class FSHelper
    {
        public static bool SafeDeleteDirectory(string path, bool recursive)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, recursive);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Logger.error(path + ": " + e.Message);
                return false;
            }
        }

        public static bool SafeDeleteFile(string path)
        {
            try
            {
                File.Delete(path);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Logger.error(path + ": " + e.Message);
                return false;
            }
        }
    }
}

namespace CommonLogic.Legacy
{
    using CommonLogic.Objects;

    /// <summary>
    /// The copy rules of a console backup, given as numbers: shadow copies (0 never, 1 for files
    /// in use, 2 always) and overwriting (0 always, 1 when the local file is newer, 2 never).
    /// Overwriting always needs no look at the remote file (specialCopy).
    /// </summary>
    public class UraniumBridge
    {
        private int _vss;
        private int _overwrite;

        public UraniumBridge(string mode)
        {
            Mode = mode;
        }

        public string Mode { get; }

        public bool specialCopy => _overwrite == 0;

        // The text key of the error of a file in use that may not be read from a shadow copy.
        public string vssError { get; } = "[file in use]";

        public void SetVssFromNumber(string number)
        {
            int.TryParse(number, out _vss);
        }

        public void SetOverwriteFromNumber(string number)
        {
            int.TryParse(number, out _overwrite);
        }

        public bool ShouldVSS(FileDetails local)
        {
            return _vss > 0;
        }

        public bool ShouldWrite(FileDetails local, FileDetails remote)
        {
            if (remote == null || _overwrite == 0)
            {
                return true;
            }
            return _overwrite == 1 && local.lastDate() > remote.lastEdit;
        }
    }

    /// <summary>
    /// Reads files in use through shadow copies of their volumes; CleanShadowCopies drops them.
    /// </summary>
    public class vssBackup
    {
        private readonly List<KeyValuePair<IVssBackupComponents, Guid>> _sets = new List<KeyValuePair<IVssBackupComponents, Guid>>();
        private readonly Dictionary<string, string> _volumes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The path of the file in a shadow copy of its volume; newSnapshot takes a new copy even
        /// when one of the volume exists.
        /// </summary>
        public string CopyFileWithShadow(string path, bool newSnapshot, string application)
        {
            string root = Path.GetPathRoot(path);
            string device;
            if (newSnapshot || !_volumes.TryGetValue(root, out device))
            {
                IVssBackupComponents vss = VssUtils.LoadImplementation().CreateVssBackupComponents();
                Guid set = vss.StartSnapshotSet();
                Guid snapshot = vss.AddToSnapshotSet(root);
                vss.DoSnapshotSet();
                _sets.Add(new KeyValuePair<IVssBackupComponents, Guid>(vss, set));
                device = vss.GetSnapshotProperties(snapshot).SnapshotDeviceObject;
                _volumes[root] = device;
            }
            return Path.Combine(device, path.Substring(root.Length));
        }

        public void CleanShadowCopies()
        {
            foreach (KeyValuePair<IVssBackupComponents, Guid> set in _sets)
            {
                set.Key.DeleteSnapshotSet(set.Value, true);
                set.Key.Dispose();
            }
            _sets.Clear();
            _volumes.Clear();
        }
    }
}
