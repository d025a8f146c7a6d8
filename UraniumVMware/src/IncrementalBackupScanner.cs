using CommonLogic.Components;
using CommonLogic.Const;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UraniumVMware;
using Virtualization.ESXi;

/// <summary>
/// Looks through earlier backup folders under RootPath and VmName, picks the newest one, checks its
/// restore-point chain and sets CurrentBackupPath, IsFullBackup, SkippedPaths and each disk's
/// change ids.
/// </summary>
public sealed class IncrementalBackupScanner
{
    public string RootPath;
    public string VmName;
    public ThinDiskInfo[] Disks;
    public List<string> SkippedPaths;
    public string CurrentBackupPath;
    public bool IsFullBackup;
    public int MinValidDisks;
    public DateTime BackupTimestamp;

    public IncrementalBackupScanner()
    {
        RootPath = String.Empty;
        VmName = String.Empty;
        Disks = null;
        SkippedPaths = new List<string>();
        CurrentBackupPath = String.Empty;
        IsFullBackup = true;
        MinValidDisks = 0;
        BackupTimestamp = DateTime.MinValue;
    }

    /// <summary>
    /// Returns "True" or "False" to say whether a fatal problem was logged; any other error is
    /// rethrown as a BackupException with code 8.
    /// </summary>
    public string Scan()
    {
        bool fatalAlert = false;
        long savedTime = 0;

        try
        {
            if (Directory.Exists(RootPath + Resource.SpecialTag_BackslashSubstitute + VmName))
            {
                string[] day = Directory.GetDirectories(RootPath + Resource.SpecialTag_BackslashSubstitute + VmName);

                List<string> datadirectory = new List<string>();

                // checking to see if day contains any files
                foreach (string i in day)
                {
                    // Only folders holding a connector file count as earlier backup sets; folders
                    // without one are ignored.
                    if (Directory.GetFiles(i, Resource.FileName_Connector).Length > 0)
                        datadirectory.Add(i);
                }

                if (datadirectory.Count > 0)
                {
                    // Falls back to the first folder if no saved value is above zero.
                    string pathToLastSaved = datadirectory[0];

                    long maxCreationTime = 0;

                    foreach (string t in datadirectory)
                    {
                        try
                        {
                            ConfigDataStore statusFileInfo = DiskSetLoader.Load(t, true);
                            // The folder with the largest stored value wins; on a tie the earlier
                            // folder in the list is kept.
                            if (statusFileInfo.GetSizeValue() > maxCreationTime)
                            {
                                maxCreationTime = statusFileInfo.GetSizeValue();
                                pathToLastSaved = t;
                            }
                        }
                        catch (Exception)
                        {
                            FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + t);
                            fatalAlert = true;
                            // One unreadable folder stops the whole scan at once and returns
                            // "True" without setting any output.
                            return Convert.ToString(fatalAlert);
                        }
                    }

                    string[] selectedDayData = Directory.GetDirectories(pathToLastSaved);
                    Logger.message("loaded datadirectory", ServiceEvent.Error, String.Empty);

                    if (selectedDayData.Length > 0)
                    {
                        List<IncrementalData> datadirect = new List<IncrementalData>();

                        // we have all the datafiles matching to our criteria

                        foreach (string l in selectedDayData)
                        {
                            string changeId = String.Empty;
                            string oldChangeId = String.Empty;

                            try
                            {
                                // The value read here becomes the sort key for the restore points
                                // below; if the load throws, the earlier point's value is reused.
                                savedTime = DiskSetLoader.Load(l, true).GetSizeValue();
                                bool loadSucceed = true;
                                List<Disk> datadisks = new List<Disk>();
                                changeId = String.Empty;
                                oldChangeId = String.Empty;

                                foreach (ThinDiskInfo dinfo in Disks)
                                {
                                    string datafilename = Path.Combine(l, dinfo.diskName) + Resource.FileFormat_Vmdk,
                                        backupInfo = Path.Combine(l, dinfo.hash) + Resource.FileFormat_Info;

                                    // Change ids are read only for these names; other disks reuse
                                    // the ids from the previous disk in the loop, or empty strings
                                    // for the first one.
                                    if (datafilename.ToUpperInvariant().EndsWith(Resource.FileSubfix_Lz5))
                                    {
                                        // Cuts the last four characters of the suffix before
                                        // adding the other suffix.
                                        datafilename = datafilename.Substring(0, datafilename.Length
                                            - 4) + Resource.FileSubfix_Lb5I;

                                        bool matchingDataFile = false;

                                        if (File.Exists(datafilename) & File.Exists(datafilename + Resource.FileSubsubfix_Config))
                                        {
                                            matchingDataFile = true;
                                        }

                                        // When both files exist, the info file is used instead of
                                        // the data file.
                                        if (File.Exists(backupInfo) & File.Exists(backupInfo + Resource.FileSubsubfix_Config))
                                        {
                                            datafilename = backupInfo;
                                            matchingDataFile = true;
                                        }

                                        if (matchingDataFile)
                                        {
                                            BackupConfiguration loadedData = new BackupConfiguration();
                                            
                                            try
                                            {
                                                loadedData.ReadSaveFile(datafilename + Resource.FileSubsubfix_Config);
                                                changeId = loadedData.changeId;
                                                oldChangeId = loadedData.oldChangeId;
                                            }
                                            catch (Exception)
                                            {
                                                // data file is corrupted
                                                loadSucceed = false;
                                                // A corrupt config ends the disk loop, so this
                                                // restore point keeps only the disks read so far and
                                                // is marked invalid.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Disks without data get the placeholder id in both
                                            // fields.
                                            changeId = Resource.FileName_Placeholder;
                                            oldChangeId = Resource.FileName_Placeholder;
                                        }
                                    }

                                    datadisks.Add(new Disk(dinfo.fileName, changeId, oldChangeId));
                                }

                                if (loadSucceed)
                                {
                                    datadirect.Add(new IncrementalData(savedTime, datadisks, true, l));
                                }
                                else
                                {
                                    datadirect.Add(new IncrementalData(savedTime, datadisks, false, l));
                                }
                            }
                            catch (Exception)
                            {
                                // data file is corrupted
                                datadirect.Add(new IncrementalData(savedTime, null, false, l));
                            }
                        }

                        // The chain is checked oldest first, by the stored value.
                        datadirect = datadirect.OrderBy(a => a.backupDate).ToList();
                        int validCount = 0;
                        IncrementalData validDisk = null;
                        bool noValidDisk = false;
                        List<string> datadisk = new List<string>();
                        List<string> ChangeIdDis = new List<string>();
                        SkippedPaths = new List<string>();

                        // A point joins the chain when its old change ids equal the previous
                        // point's change ids, in order. Once the chain breaks, it and every later
                        // point are added to SkippedPaths.
                        foreach (IncrementalData l in datadirect)
                        {
                            if (validDisk == null && !noValidDisk)
                            {
                                if (l.valid)
                                {
                                    validDisk = l;
                                    validCount = 1;

                                    foreach (Disk dsk in l.disks)
                                    {
                                        datadisk.Add(dsk.changeId);
                                    }

                                    continue;
                                }
                                else
                                {
                                    // If the oldest point is invalid there is no base for a chain,
                                    // so every point is skipped.
                                    noValidDisk = true;
                                }
                            }

                            if (l.disks != null)
                            {
                                ChangeIdDis = new List<string>();

                                foreach (Disk dsk in l.disks)
                                {
                                    ChangeIdDis.Add(dsk.oldChangeId);
                                }

                                if (StringHelper.CompareLists(ChangeIdDis, datadisk))
                                {
                                    datadisk = new List<string>();

                                    foreach (Disk dsk in l.disks)
                                    {
                                        datadisk.Add(dsk.changeId);
                                    }
                                }
                                else
                                {
                                    noValidDisk = true;
                                }
                            }
                            else
                            {
                                noValidDisk = true;
                            }

                            if (noValidDisk)
                            {
                                SkippedPaths.Add(l.path);
                            }
                            else
                            {
                                if (l.valid)
                                {
                                    validDisk = l;
                                    validCount++;
                                }
                                else
                                {
                                    noValidDisk = true;
                                }
                            }                              
                        }

                        // No valid base means a new chain is started from the newest backup
                        // folder.
                        if (validDisk == null | datadirect.Count == 0)
                        {
                            //take a full backup
                            try
                            {
                                ConfigDataStore statusFileInfo = DiskSetLoader.Load(pathToLastSaved, true);
                                for (int idx = 0; idx < Disks.Length; idx++)
                                {
                                    ThinDiskInfo dinfo = Disks[idx];
                                    // validDisk is always null inside this branch, so every disk
                                    // is loaded.
                                    if (validDisk == null || File.Exists(Path.Combine(validDisk.path, dinfo.diskName) + Resource.FileFormat_DiskFile))
                                    {
                                        string pathOfFileToBeCopied = Path.Combine(pathToLastSaved, dinfo.fileName);
                                        if (!DiskSetLoader.Load(ref dinfo, pathOfFileToBeCopied, statusFileInfo))
                                        {
                                            FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + pathToLastSaved);
                                            Logger.alert("State file generation fail: " + pathToLastSaved, ServiceEvent.Error, String.Empty);
                                            fatalAlert = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // The placeholder old change id means this disk has no
                                        // earlier data to continue from.
                                        dinfo.oldChangeId = Resource.FileName_Placeholder;
                                    }
                                }

                                CurrentBackupPath = Path.Combine(pathToLastSaved, BackupTimestamp.ToString(Resource.DateFormat_StatusFile));
                                IsFullBackup = false;
                            }
                            catch (Exception)
                            {
                                FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + pathToLastSaved);
                                Logger.alert("State file generation fail: " + pathToLastSaved, ServiceEvent.Error, String.Empty);
                                fatalAlert = true;
                            }
                        }
                        else
                        {
                            // New restore points are prepared only while the chain is shorter than
                            // MinValidDisks; otherwise the outputs keep their defaults, including
                            // IsFullBackup true.
                            if (validCount < MinValidDisks)
                            {
                                //take a incremental backup
                                try
                                {
                                    ConfigDataStore statusFileInfo = DiskSetLoader.Load(pathToLastSaved, true);

                                    for (int idx = 0; idx < Disks.Length; idx++)
                                    {
                                        ThinDiskInfo dinfo = Disks[idx];
                                        bool needBack = false;
                                        // will take a full back up
                                        if (!File.Exists(Path.Combine(validDisk.path, dinfo.diskName) + Resource.FileFormat_DiskFile))
                                        {
                                            // is it a thin disk

                                            if (!File.Exists(Path.Combine(validDisk.path, dinfo.hash) + Resource.FileFormat_DiskFile))
                                            {
                                                dinfo.oldChangeId = Resource.FileName_Placeholder;
                                            }
                                            else
                                            {
                                                needBack = true;
                                            }
                                        }
                                        else
                                        {
                                            needBack = true;
                                        }

                                        if (!needBack)
                                        {
                                            dinfo.oldChangeId = Resource.FileName_Placeholder;
                                        }
                                        else
                                        {
                                            string pathOfFileToBeCopied = File.Exists(Path.Combine(validDisk.path, dinfo.diskName) + Resource.FileFormat_DiskFile) ? Path.Combine(validDisk.path, dinfo.fileName) : Path.Combine(validDisk.path, dinfo.hash + Resource.FileFormat_Vmdk);
                                            if (!DiskSetLoader.Load(ref dinfo, pathOfFileToBeCopied, statusFileInfo))
                                            {
                                                FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + pathToLastSaved);
                                                Logger.alert("State file generation fail: " + pathToLastSaved, ServiceEvent.Error, String.Empty);
                                                fatalAlert = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + pathToLastSaved);
                                    Logger.alert("State file generation fail: " + pathToLastSaved, ServiceEvent.Error, String.Empty);
                                    fatalAlert = true;
                                }

                                // Runs even after a fatal error here, unlike the branch with no
                                // restore points, which sets the path only on success.
                                CurrentBackupPath = Path.Combine(pathToLastSaved, BackupTimestamp.ToString(Resource.DateFormat_StatusFile));
                                IsFullBackup = false;
                            }
                        }
                    }
                    else
                    {
                        // need to copy every thing as there is no previous back up
                        try
                        {
                            ConfigDataStore statusFileInfo = DiskSetLoader.Load(pathToLastSaved, true);

                            for (int idx = 0; idx < Disks.Length; idx++)
                            {
                                ThinDiskInfo dinfo = Disks[idx];
                                string pathOfFileToBeCopied = Path.Combine(pathToLastSaved, dinfo.fileName);
                                bool needBack = false;

                                // will take a full back up
                                if (!File.Exists(Path.Combine(pathToLastSaved, dinfo.diskName) + Resource.FileFormat_DiskFile))
                                {
                                    // is it a thin disk
                                    if (!File.Exists(Path.Combine(pathToLastSaved, dinfo.hash) + Resource.FileFormat_DiskFile))
                                    {
                                        dinfo.oldChangeId = Resource.FileName_Placeholder;
                                    }
                                    else
                                    {
                                        needBack = true;
                                        // Thin disks stored under their hash are copied from the
                                        // hash-named file.
                                        pathOfFileToBeCopied = Path.Combine(pathToLastSaved, dinfo.hash + Resource.FileFormat_Vmdk);
                                    }

                                }
                                else
                                {
                                    needBack = true;
                                }

                                if (needBack)
                                {
                                    if (!DiskSetLoader.Load(ref dinfo, pathOfFileToBeCopied, statusFileInfo))
                                    {
                                        FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + pathToLastSaved);
                                        Logger.alert("State file generation fail: " + pathToLastSaved, ServiceEvent.Error, String.Empty);
                                        fatalAlert = true;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            FileLogger.Log("ThrowException" + Convert.ToString(201) + "in ApplyBackupPolicy" + pathToLastSaved);
                            Logger.alert("State file generation fail: " + pathToLastSaved, ServiceEvent.Error, String.Empty);
                            fatalAlert = true;
                        }

                        if (!fatalAlert)
                        {
                            CurrentBackupPath = Path.Combine(pathToLastSaved, BackupTimestamp.ToString(Resource.DateFormat_StatusFile));
                            IsFullBackup = false;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Exception e = ex;
            // Only the message is kept; the original stack trace is lost.
            throw new BackupException(8, e.Message);
        }

        return Convert.ToString(fatalAlert);
    }
}
