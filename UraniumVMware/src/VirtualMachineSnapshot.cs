/*
 * Wraps one virtual machine, identified by its ManagedObjectReference, and answers queries about
 * it by passing that reference and a StringTable key to Launcher.Session.vo.asz. The queries cover
 * names, paths, flags, power state, file lists and disk selection. Power changes go through
 * Launcher.Session.vn.asr(). Snapshot work is handed to a SnapshotCollection, which
 * LoadSnapshotTree refills. GetDisks resets and recomputes totalCapacityInKb, so
 * GetTotalCapacityInKb only reflects the most recent GetDisks call. The file also holds unrelated
 * helpers: a byte-stream factory that self-tests a native buffer, a lazily built cache with a
 * per-thread resource stream, a string DynamicValue node, an id compared by id alone, a base-85
 * decoder and a plain options holder.
 */
using System;
using System.Collections;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;
using VimApi_55;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UraniumVMware;

public sealed class VirtualMachineSnapshot
{
    private string vmName;

    public ManagedObjectReference VmReference;

    public SnapshotCollection Snapshots;

    /// <summary>
    /// Running sum of capacityInKB over the disks selected by the last GetDisks call. It stays 0
    /// until GetDisks runs.
    /// </summary>
    private long totalCapacityInKb;

    /// <summary>
    /// The name and reference overwrite the defaults set just before them. Snapshots starts empty
    /// and keeps no entries until LoadSnapshotTree runs.
    /// </summary>
    public VirtualMachineSnapshot(string a, ManagedObjectReference _VMObj)
    {
        vmName = string.Empty;
        VmReference = null;
        Snapshots = new SnapshotCollection();
        totalCapacityInKb = 0L;
        vmName = a;
        VmReference = _VMObj;
    }

    public string GetName()
    {
        return vmName;
    }

    public ManagedObjectReference GetReference()
    {
        return VmReference;
    }

    public string GetUuid()
    {
        return Conversions.ToString(Launcher.Session.vo.asz(VmReference, StringTable.gw(201403299)));
    }

    public byte[] GetThumbnail()
    {
        // Two lookups in a row: the first returns another ManagedObjectReference, and the byte
        // array is then requested from that object rather than from the VM itself.
        ManagedObjectReference _VmConfInfo = (ManagedObjectReference)Launcher.Session.vo.asz(VmReference, StringTable.gw(201401304));
        return (byte[])Launcher.Session.vo.asz(_VmConfInfo, StringTable.gw(201401317));
    }

    public long GetTotalCapacityInKb()
    {
        return totalCapacityInKb;
    }

    public string GetVmPathName()
    {
        return Conversions.ToString(Launcher.Session.vo.asz(VmReference, StringTable.gw(201407006)));
    }

    /// <summary>
    /// Clears the collection first, so each call rebuilds it instead of appending to an earlier
    /// load. When the lookup returns null, the collection is left empty.
    /// </summary>
    public void LoadSnapshotTree()
    {
        Snapshots.Clear();
        VirtualMachineSnapshotInfo snapshotInfo = (VirtualMachineSnapshotInfo)Launcher.Session.vo.asz(VmReference, StringTable.gw(201403233));
        if (snapshotInfo != null)
        {
            Snapshots.age(snapshotInfo.rootSnapshotList[0]);
            // Only the first root is walked, and at each level only the first child. Nodes are
            // added from the root downward until a level has a null child list, so sibling
            // branches beyond index 0 are not added.
            for (VirtualMachineSnapshotTree[] snapshotList = snapshotInfo.rootSnapshotList[0].childSnapshotList;
                 snapshotList != null;
                 snapshotList = snapshotList[0].childSnapshotList)
            {
                Snapshots.age(snapshotList[0]);
            }
        }
    }

    /// <summary>
    /// Reflects only what LoadSnapshotTree or later calls put into Snapshots; it does not query the
    /// server.
    /// </summary>
    public bool HasSnapshots()
    {
        bool _VmSnapshotStatus;
        if (Snapshots.Count == 0)
            _VmSnapshotStatus = false;
        else
            _VmSnapshotStatus = true;
        return _VmSnapshotStatus;
    }

    public void RemoveSnapshotsNamed(string _UraNapshotname)
    {
        FileLogger.Log(StringTable.gw(201401100));
        // Iterates from the end toward index 0, so that changes to the collection made by
        // Snapshots.age at index i do not shift the entries still to be visited. Name comparison
        // is binary and case-sensitive, because the third argument is false.
        for (int i = Snapshots.Count - 1; i >= 0; i += -1)
        {
            if (Operators.CompareString(((SnapshotInfo)Snapshots[i]).GetName(), _UraNapshotname, false) == 0)
            {
                Snapshots.age((SnapshotInfo)Snapshots[i]);
            }
        }
        FileLogger.Log(StringTable.gw(201401094));
    }

    /// <summary>
    /// Acts on the entry at Count - 1, which is the deepest first-child node when the collection
    /// was filled by LoadSnapshotTree.
    /// </summary>
    public void RemoveLastSnapshot()
    {
        FileLogger.Log(StringTable.gw(201401112));
        Snapshots.age((SnapshotInfo)Snapshots[Snapshots.Count - 1]);
        FileLogger.Log(StringTable.gw(201401106));
    }

    public void CreateSnapshot(string _UraSnapshotName, string _UraSnapshotDesc, bool _UraEnableMemory, bool _UraEnableQuis)
    {
        FileLogger.Log(StringTable.gw(201401124));
        Snapshots.age(VmReference, _UraSnapshotName, _UraSnapshotDesc, _UraEnableMemory, _UraEnableQuis);
        FileLogger.Log(StringTable.gw(201401150));
    }

    /// <summary>
    /// Does nothing when GetPowerState returns 0, which is also the only state in which PowerOn
    /// sends a request.
    /// </summary>
    public void ShutDown()
    {
        if (GetPowerState() != 0)
        {
            FileLogger.Log(StringTable.gw(201401136) + vmName);
            Launcher.Session.vn.asr().ShutdownGuest(VmReference);
            // The counter starts at 300000 and drops by 5000 per pass, giving at most 61 sleeps of
            // 5 seconds, roughly 305 seconds. The non-short-circuit & still calls GetPowerState on
            // every check.
            for (int i = 300000; (GetPowerState() != 0) & (i >= 0); i = checked(i + -5000))
            {
                Thread.Sleep(5000);
            }
            // If the guest has not reached state 0 after the wait, the VM is powered off as a task
            // without waiting for that task. A single 5-second sleep follows before logging.
            if (GetPowerState() != 0)
            {
                Launcher.Session.vn.asr().PowerOffVM_Task(VmReference);
                Thread.Sleep(5000);
                FileLogger.Log(StringTable.gw(201401157) + vmName + StringTable.gw(201401182));
            }
            else
            {
                FileLogger.Log(StringTable.gw(201401157) + vmName + StringTable.gw(201401170));
            }
        }
    }

    public void PowerOn()
    {
        FileLogger.Log(StringTable.gw(201401190) + vmName);
        if (GetPowerState() == 0)
        {
            Launcher.Session.vn.asr().PowerOnVM_Task(VmReference, null);
        }
    }

    /// <summary>
    /// Maps the returned text to 0, 2 or 1 by exact, case-sensitive comparison; any other text
    /// yields -1. Calling ToString on the result throws if the lookup returns null.
    /// </summary>
    public int GetPowerState()
    {
        int result;
        string text = Launcher.Session.vo.asz(VmReference, StringTable.gw(201403254)).ToString();
        if (Operators.CompareString(text, StringTable.gw(201403033), false) == 0)
        {
            result = 0;
        }
        else if (Operators.CompareString(text, StringTable.gw(201403048), false) == 0)
        {
            result = 2;
        }
        else if (Operators.CompareString(text, StringTable.gw(201403064), false) == 0)
        {
            result = 1;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Filters the file entries by type. With aik true, three types are kept; with aik false, the
    /// same three plus three more are kept. Order follows the server's list.
    /// </summary>
    public string[] GetFileNames(bool aik)
    {
        IEnumerator enumerator = null;
        string text;
        VirtualMachineFileLayoutExFileInfo vmFileExInfo;

        ArrayList _arrFilename = new ArrayList();
        try
        {
            enumerator = ((IEnumerable)Launcher.Session.vo.asz(VmReference, StringTable.gw(201401211))).GetEnumerator();
            while (enumerator.MoveNext())
            {
                vmFileExInfo = (VirtualMachineFileLayoutExFileInfo)enumerator.Current;
                if (aik)
                {
                    string vmFileExInfoType = vmFileExInfo.type;
                    if ((Operators.CompareString(vmFileExInfoType, StringTable.gw(201400967), false) == 0 || Operators.CompareString(vmFileExInfoType, StringTable.gw(201400986), false) == 0) || Operators.CompareString(vmFileExInfoType, StringTable.gw(201400993), false) == 0)
                    {
                        _arrFilename.Add(vmFileExInfo.name);
                    }
                }
                else
                {
                    text = vmFileExInfo.type;
                    if (Operators.CompareString(text, StringTable.gw(201400967), false) == 0 || Operators.CompareString(text, StringTable.gw(201400986), false) == 0 || Operators.CompareString(text, StringTable.gw(201401013), false) == 0 || Operators.CompareString(text, StringTable.gw(201401030), false) == 0 || Operators.CompareString(text, StringTable.gw(201401043), false) == 0 || Operators.CompareString(text, StringTable.gw(201400993), false) == 0)
                    {
                        _arrFilename.Add(vmFileExInfo.name);
                    }
                }
            }
        }
        finally
        {
            // The enumerator comes from a cast IEnumerable, so it is disposed only when the
            // runtime type supports IDisposable.
            if (enumerator is IDisposable)
            {
                (enumerator as IDisposable).Dispose();
            }
        }
        return (string[])_arrFilename.ToArray(typeof(string));
    }

    /// <summary>
    /// Builds one flat list: first the path returned for key 201400860, then that path's folder
    /// joined with each disk name, then every snapshot file whose name ends with the suffix for key
    /// 201400904.
    /// </summary>
    public string[] GetSnapshotFiles()
    {
        ArrayList _arrFilePath = new ArrayList();

        string[] llVMDisk = (string[])Launcher.Session.vo.asz(VmReference, StringTable.gw(201401076));

        string localDatastorePath_1 = Conversions.ToString(Launcher.Session.vo.asz(VmReference, StringTable.gw(201400860)));

        // Keeps everything before the last '/', so "a/b/c" becomes "a/b". If the path has no '/',
        // LastIndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
        string substring = localDatastorePath_1.Substring(0, localDatastorePath_1.LastIndexOf('/'));

        _arrFilePath.Add(localDatastorePath_1);

        string item;
        foreach (string arrVMDisk in llVMDisk)
        {
            item = substring + StringTable.gw(201406448) + arrVMDisk;
            _arrFilePath.Add(item);
        }

        string[] _arrsnapshotFile;

        int i;
        int i2;
        VirtualMachineFileLayoutSnapshotLayout[] _arrSnapshotsFile =
                (VirtualMachineFileLayoutSnapshotLayout[])Launcher.Session.vo.asz(VmReference, StringTable.gw(201400866));
        for (i = 0; i < _arrSnapshotsFile.Length; i++)
        {
            _arrsnapshotFile = _arrSnapshotsFile[i].snapshotFile;
            for (i2 = 0; i2 < _arrsnapshotFile.Length; i2++)
            {
                string text2 = _arrsnapshotFile[i2];
                if (text2.EndsWith(StringTable.gw(201400904)))
                {
                    _arrFilePath.Add(text2);
                }
            }
        }
        return (string[])_arrFilePath.ToArray(typeof(string));
    }

    /// <summary>
    /// Returns only the entries of the two file types it compares against. GetDisks uses this list
    /// when the API version is 4 or higher and no rollback is requested.
    /// </summary>
    private string[] GetLayoutExFiles()
    {
        IEnumerator enumerator = null;
        ArrayList _listFilesExcludingDisks = new ArrayList();
        try
        {
            enumerator =
                ((IEnumerable)Launcher.Session.vo.asz(VmReference, StringTable.gw(201401211))).GetEnumerator();
            while (enumerator.MoveNext())
            {
                VirtualMachineFileLayoutExFileInfo vmFileExInfo =
                    (VirtualMachineFileLayoutExFileInfo)enumerator.Current;
                string type = vmFileExInfo.type;
                if (Operators.CompareString(type, StringTable.gw(201400924), false) == 0 ||
                    Operators.CompareString(type, StringTable.gw(201400939), false) == 0)
                {
                    _listFilesExcludingDisks.Add(vmFileExInfo.name);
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
        return (string[])_listFilesExcludingDisks.ToArray(typeof(string));
    }

    /// <summary>
    /// Builds a ThinDiskInfo for each entry of type 201400924, carrying only the name, the key and
    /// one fixed string; the other fields are empty.
    /// </summary>
    private ThinDiskInfo[] GetThinDisks()
    {
        List<ThinDiskInfo> _DiskList = new List<ThinDiskInfo>();
        IEnumerator enumerator = null;
        try
        {
            enumerator = ((IEnumerable)Launcher.Session.vo.asz(VmReference, StringTable.gw(201401211))).GetEnumerator(); ;
            while (enumerator.MoveNext())
            {
                VirtualMachineFileLayoutExFileInfo vmFileExInfo = (VirtualMachineFileLayoutExFileInfo)enumerator.Current;
                string type = vmFileExInfo.type;
                if (Operators.CompareString(type, StringTable.gw(201400924), false) == 0)
                {
                    _DiskList.Add(new ThinDiskInfo(vmFileExInfo.name, vmFileExInfo.key, string.Empty, StringTable.gw(201407873), string.Empty, string.Empty));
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
        return _DiskList.ToArray();
    }

    public bool IsTemplate()
    {
        return Conversions.ToBoolean(Launcher.Session.vo.asz(VmReference, StringTable.gw(201400954)));
    }

    public bool IsAccessible()
    {
        return Conversions.ToBoolean(Launcher.Session.vo.asz(VmReference, StringTable.gw(201399703)));
    }

    /// <summary>
    /// For each disk file it emits two entries: the file path itself, then a sibling path in the
    /// same folder. The sibling's name is read from a copy of the file downloaded over HTTP.
    /// GetDisks relies on this path-then-sibling pairing.
    /// </summary>
    private string[] GetLegacyDiskFiles()
    {
        VirtualMachineFileLayoutDiskLayout[] arrVMDiskLayout = (VirtualMachineFileLayoutDiskLayout[])Launcher.Session.vo.asz(VmReference, StringTable.gw(201399758));
        string diskFileUrl;
        int num8;
        int k;
        ArrayList _arrVMDiskPath = new ArrayList();
        string checkfileName;
        VimApi_55.VirtualMachineFileLayoutDiskLayout[] layout = arrVMDiskLayout;
        for (num8 = 0; num8 < layout.Length; num8++)
        {
            string[] VMDiskFileFull = layout[num8].diskFile;
            for (k = 0; k < VMDiskFileFull.Length; k++)
            {
                diskFileUrl = VMDiskFileFull[k];
                _arrVMDiskPath.Add(diskFileUrl);

                // Substring's second argument is a length, not an end index. For example, with the
                // first separator at 0 and the second at 5, it takes 4 characters starting at 1.
                string _vmStore = ArgumentQuoter.gk(diskFileUrl.Substring(diskFileUrl.IndexOf(StringTable.gw(201403278)) + 1, diskFileUrl.IndexOf(StringTable.gw(201403270)) - 1));

                string _diskfileName = ArgumentQuoter.gk(diskFileUrl.Substring(diskFileUrl.IndexOf(StringTable.gw(201403270)) + 2));

                string _esxDatacenter = ArgumentQuoter.gk(InventoryHelper.GetInventoryPath(VmReference));

                checkfileName = diskFileUrl.Substring(diskFileUrl.LastIndexOf(StringTable.gw(201406448)) + 1);

                // The download URL is assembled from the session's base address with one substring
                // replaced, followed by the disk file name, the inventory path and the store name,
                // each passed through ArgumentQuoter.gk.
                string _FileURL = Launcher.Session.vn.ry.Replace(StringTable.gw(201404239), StringTable.gw(201404225)) + StringTable.gw(201406448) +
                    _diskfileName + StringTable.gw(201404244) + _esxDatacenter + StringTable.gw(201404261) + _vmStore;

                // Uses the session's two stored credential values; any download failure propagates
                // out of this method and ends the whole listing.
                using (WebClient client = new WebClient())
                {
                    client.Credentials = new NetworkCredential(Launcher.Session.vn.rz, Launcher.Session.vn.sa);
                    client.DownloadFile(_FileURL, AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201406707) + checkfileName);
                }
                string _flatSize;
                // The downloaded copy is parsed with ConfigFile, and its stored value becomes the
                // sibling file name. The copy is then deleted, so only one temporary file exists
                // at a time.
                ConfigFile jp = new ConfigFile(AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201406707) + checkfileName);
                _flatSize = jp.GetStoredValue();
                _arrVMDiskPath.Add(diskFileUrl.Substring(0, diskFileUrl.LastIndexOf(StringTable.gw(201406448)) + 1) + _flatSize);
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201406707) + checkfileName);
            }
        }
        return (string[])_arrVMDiskPath.ToArray(typeof(string));
    }

    /// <summary>
    /// Selects disks either for a plain listing (_UraIsRollBack false) or as ThinDiskInfo entries
    /// for rollback. An empty _UraDiskname means every disk. totalCapacityInKb is rebuilt from the
    /// selected disks as a side effect.
    /// </summary>
    public object[] GetDisks(List<string> _UraDiskname, bool _UraIsRollBack)
    {
        IEnumerator enumerator = null;

        IEnumerator enumerator2 = null;
        object obj;
        VirtualDevice virtualDevice;
        string[] arrVMdisks = null;
        // Conversion.Val reads only the first character of apiVersion, so a version such as "5.5"
        // gives 5 and takes the layout-ex branch.
        if (Conversion.Val(Launcher.Session.vn.asq().about.apiVersion[0]) >= 4)
        {
            if (!_UraIsRollBack)
            {
                arrVMdisks = GetLayoutExFiles();
            }
        }
        else
        {
            // Rollback is refused with code 20 below API version 4. When the version is 4 or
            // higher and rollback is requested, arrVMdisks stays null; it is only read on the
            // non-rollback branch.
            if (_UraIsRollBack)
            {
                throw new BackupException(20, string.Empty);
            }
            arrVMdisks = GetLegacyDiskFiles();
        }
        List<string> _lstFiles = new List<string>();
        List<int> _lstdiskKeys = new List<int>();
        List<ThinDiskInfo> _lstVMDisks = new List<ThinDiskInfo>();
        List<ThinDiskInfo> _lstVMDisktoRback = new List<ThinDiskInfo>();
        totalCapacityInKb = 0L;
        try
        {
            enumerator = ((IEnumerable)Launcher.Session.vo.asz(VmReference, StringTable.gw(201399758))).GetEnumerator();
            while (enumerator.MoveNext())
            {
                VirtualMachineFileLayoutDiskLayout info = (VirtualMachineFileLayoutDiskLayout)enumerator.Current;
                // A layout entry is matched by its first file name only. On a match, all of its
                // files and its key are recorded, and later loops use that key to find the
                // matching device.
                if (_UraDiskname.Contains(info.diskFile[0]) | (_UraDiskname.Count == 0))
                {
                    _lstFiles.AddRange(info.diskFile);
                    _lstdiskKeys.Add(info.key);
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
        try
        {
            enumerator2 = ((IEnumerable)Launcher.Session.vo.asz(VmReference, StringTable.gw(201407006))).GetEnumerator();
            while (enumerator2.MoveNext())
            {
                virtualDevice = (VirtualDevice)enumerator2.Current;
                if (virtualDevice is VimApi_55.VirtualDisk)
                {
                    obj = null;
                    // Each check replaces obj with the device's own backing object. The newly
                    // constructed instance is discarded at once, and obj stays null for backing
                    // types not listed here.
                    if (virtualDevice.backing is VimApi_55.VirtualDiskFlatVer2BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskFlatVer2BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    if (virtualDevice.backing is VimApi_55.VirtualDiskFlatVer1BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskFlatVer1BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    if (virtualDevice.backing is VimApi_55.VirtualDiskPartitionedRawDiskVer2BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskPartitionedRawDiskVer2BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    if (virtualDevice.backing is VimApi_55.VirtualDiskRawDiskMappingVer1BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskRawDiskMappingVer1BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    if (virtualDevice.backing is VimApi_55.VirtualDiskRawDiskVer2BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskRawDiskVer2BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    if (virtualDevice.backing is VimApi_55.VirtualDiskSparseVer1BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskSparseVer1BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    if (virtualDevice.backing is VimApi_55.VirtualDiskSparseVer2BackingInfo)
                    {
                        obj = new VimApi_55.VirtualDiskSparseVer2BackingInfo();
                        obj = virtualDevice.backing;
                    }
                    string _UraFilename = string.Empty;
                    string _UraDatastore = string.Empty;
                    // Every virtual disk goes into _lstVMDisks during rollback, whether or not it
                    // was selected. Only selected keys also reach _lstVMDisktoRback below.
                    if (_UraIsRollBack)
                    {
                        _UraFilename = Conversions.ToString(NewLateBinding.LateGet(obj, null, StringTable.gw(201405661), new object[0], null, null, null));
                        // Follows the late-bound link member until it returns null, so obj ends on
                        // the last object of the chain. The datastore and the third ThinDiskInfo
                        // field come from that last object, while _UraFilename was taken from the
                        // first.
                        while (NewLateBinding.LateGet(obj, null, StringTable.gw(201405646), new object[0], null, null, null) != null)
                        {
                            obj = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, StringTable.gw(201405646), new object[0], null, null, null));
                        }
                        // Calls a late-bound member on the last link's file name, passing one past
                        // the position reported for separator 201406448. The result then has the
                        // text for key 201402727 removed.
                        _UraDatastore = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, StringTable.gw(201405661), new object[0], null, null, null), null, StringTable.gw(201399768), new object[] { Operators.AddObject(NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, StringTable.gw(201405661), new object[0], null, null, null), null, StringTable.gw(201399784), new object[] { StringTable.gw(201406448) }, null, null, null), 1) }, null, null, null));
                        _UraDatastore = _UraDatastore.Replace(StringTable.gw(201402727), string.Empty);
                        _lstVMDisks.Add(new ThinDiskInfo(_UraFilename, virtualDevice.key, Conversions.ToString(NewLateBinding.LateGet(obj, null, StringTable.gw(201399802), new object[0], null, null, null)), StringTable.gw(201407873), _UraDatastore, Conversions.ToString(virtualDevice.unitNumber)));
                    }
                    if (_lstdiskKeys.Contains(virtualDevice.key))
                    {
                        // Overflow of the running total throws rather than wrapping; the total
                        // is reset at the start of each call.
                        checked
                        {
                            totalCapacityInKb += ((VirtualDisk)virtualDevice).capacityInKB;
                        }
                        // Throws BackupException 9 with the disk file name when a late-bound check
                        // on the backing returns true while GetPowerState reports 2. No partial
                        // result is returned in that case.
                        if (Conversions.ToBoolean(Operators.AndObject(NewLateBinding.LateGet(NewLateBinding.LateGet(obj, null, StringTable.gw(201403080), new object[0], null, null, null), null, StringTable.gw(201403097), new object[] { StringTable.gw(201403118) }, null, null, null), GetPowerState() == 2)))
                        {
                            throw new BackupException(9, Conversions.ToString(NewLateBinding.LateGet(obj, null, StringTable.gw(201405661), new object[0], null, null, null)));
                        }
                        if (_UraIsRollBack)
                        {
                            _lstVMDisktoRback.Add(new ThinDiskInfo(_UraFilename, virtualDevice.key, Conversions.ToString(NewLateBinding.LateGet(obj, null, StringTable.gw(201399802), new object[0], null, null, null)), StringTable.gw(201407873), _UraDatastore, Conversions.ToString(virtualDevice.unitNumber)));
                        }
                    }
                }
            }
        }
        finally
        {
            if (enumerator2 is IDisposable)
            {
                (enumerator2 as IDisposable).Dispose();
            }
        }
        object[] _arrUraFilePath;
        if (_UraIsRollBack)
        {
            if (_UraDiskname.Count != 0)
            {
                // Intersect relies on ThinDiskInfo's Equals and GetHashCode to find entries
                // present in both lists, and removes duplicates as it does so.
                _arrUraFilePath = (from n in _lstVMDisks.Intersect(_lstVMDisktoRback) select n).ToArray();
            }
            else
            {
                _arrUraFilePath = _lstVMDisks.ToArray();
            }
        }
        else
        {
            if (_UraDiskname.Count == 0)
            {
                // Returns the list built earlier unchanged: layout-ex files from API version 4 up,
                // or the legacy path-and-sibling pairs below it.
                _arrUraFilePath = arrVMdisks;
            }
            else
            {
                // Treats arrVMdisks as pairs and compares only the even-indexed entry against the
                // selected files. For example, with [a, a2, b, b2] and selected [b], the result is
                // [b, b2].
                List<string> _listRestoreableDisks = new List<string>();
                int num7 = arrVMdisks.Length - 1;
                int num2 = 0;
                while (num2 <= num7)
                {
                    int num5 = _lstFiles.Count - 1;
                    int num9 = 0;
                    while (num9 <= num5)
                    {
                        if (Operators.CompareString(arrVMdisks[num2], _lstFiles[num9], false) == 0)
                        {
                            _listRestoreableDisks.Add(arrVMdisks[num2]);
                            _listRestoreableDisks.Add(arrVMdisks[num2 + 1]);
                        }
                        num9++;
                    }
                    num2 += 2;
                }
                _arrUraFilePath = _listRestoreableDisks.ToArray();
            }
        }
        return _arrUraFilePath;
    }

    /// <summary>
    /// Compares lengths first, then element by element with EqualityComparer&lt;T&gt;.Default,
    /// returning at the first difference. [1,2] against [1,3] returns false at index 1. A null
    /// array argument throws.
    /// </summary>
    public bool ArraysEqual<T>(T[] arrSource, T[] arrDest)
    {
        bool result;
        if (arrSource.Length != arrDest.Length)
        {
            result = false;
        }
        else
        {
            EqualityComparer<T> @default = EqualityComparer<T>.Default;
            int upperBound = arrSource.Length - 1;
            for (int i = 0; i <= upperBound; i++)
            {
                if (!@default.Equals(arrSource[i], arrDest[i]))
                {
                    return false;
                }
            }
            result = true;
        }
        return result;
    }
}

internal static class ProviderFactory
{
    public static IByteStream Create()
    {
        // Prefers the native buffer when it passes SelfTest and falls back to a managed ByteBuffer
        // when TryCreateNative returns null.
        return TryCreateNative() ?? new ByteBuffer();
    }

    /// <summary>
    /// Returns null instead of throwing when construction or the self-test fails with a
    /// non-critical exception. A buffer that fails the test is disposed before null is returned.
    /// </summary>
    private static IByteStream TryCreateNative()
    {
        try
        {
            NativeByteBuffer graphicsPath = new NativeByteBuffer();

            if (!SelfTest(graphicsPath))
            {
                graphicsPath.Dispose();
                return null;
            }

            return graphicsPath;
        }
        catch (Exception err) when (!IsCriticalException(err))
        {
            return null;
        }
    }

    /// <summary>
    /// Thread abort and interrupt are excluded from the catch filter, so they keep propagating
    /// instead of being turned into a fallback.
    /// </summary>
    private static bool IsCriticalException(Exception err)
    {
        return err is ThreadAbortException || err is ThreadInterruptedException;
    }

    /// <summary>
    /// Writes three sample bytes at indexes 0 to 2, then expects a count of 3, reads the same
    /// values back, and expects a count of 0 after Clear. Any mismatch returns false.
    /// </summary>
    private static bool SelfTest(IByteStream ptr)
    {
        byte[] byteData = { 0, 130, 255 };
        for (int num = 0; num < byteData.Length; num++)
        {
            byte a = byteData[num];
            ptr.UpdateByte(num, ref a);
        }

        if (ptr.GetCount() != byteData.Length)
        {
            return false;
        }

        for (int i = 0; i < byteData.Length; i++)
        {
            byte b2;
            ptr.ReadByte(i, out b2);
            if (b2 != byteData[i])
            {
                return false;
            }
        }

        // The buffer is cleared so that a passing instance is handed out empty.
        ptr.Clear();

        return ptr.GetCount() == 0;
    }
}

/// <summary>
/// Holds one process-wide cache and one stream per thread.
/// </summary>
internal sealed class ResourceLoader
{
    private static PublicFieldSnapshot cache;

    /// <summary>
    /// Each thread opens and keeps its own stream, so the field needs no lock. Callers on one
    /// thread share that stream's position.
    /// </summary>
    [ThreadStatic]
    private static Stream manifestStream;

    /// <summary>
    /// Synchronized makes concurrent first calls create only one PublicFieldSnapshot. Every call
    /// returns a new CacheHandle around that same shared instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static CacheHandle GetCache()
    {
        if (cache != null)
        {
            return new CacheHandle(cache);
        }

        cache = new PublicFieldSnapshot();
        return new CacheHandle(cache);
    }

    /// <summary>
    /// GetManifestResourceStream returns null when no resource has that name. In that case nothing
    /// is cached and the lookup is retried on the next call.
    /// </summary>
    public static Stream GetManifestStream()
    {
        if (manifestStream != null)
        {
            return manifestStream;
        }

        manifestStream = typeof(ResourceLoader).Assembly.GetManifestResourceStream("75487da16c7d4d90b5790bcaef7bdfa4");
        return manifestStream;
    }
}

/// <summary>
/// A DynamicValue holding a string; GetValueObject and SetValue expose the text as an object, and
/// SetValue throws InvalidCastException for non-string values.
/// </summary>
internal sealed class StringPropertyNode : DynamicValue
{
    private string text;

    public StringPropertyNode() : base()
    { }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public override object GetValueObject()
    {
        return GetText();
    }

    public override void SetValue(object value)
    {
        SetText((string)value);
    }

    /// <summary>
    /// Kind 8 identifies this node type; CopyFrom checks for it when copying from another
    /// StringPropertyNode.
    /// </summary>
    public override int GetKind()
    {
        return 8;
    }

    /// <summary>
    /// Copies ahv from the source before checking its kind, so an unsupported kind throws
    /// ArgumentOutOfRangeException after ahv has already been copied. Kind 5 sources supply their
    /// text through Value2 cast to string.
    /// </summary>
    public override DynamicValue CopyFrom(DynamicValue chunk)
    {
        ahv(chunk.ahv());

        int num = chunk.GetKind();

        if (num != 5)
        {
            if (num != 8)
            {
                throw new ArgumentOutOfRangeException();
            }

            SetText(((StringPropertyNode)(object)chunk).GetText());
        }
        else
        {
            SetText((string)((ObjectVariant)(object)chunk).Value2());
        }

        return this;
    }

    /// <summary>
    /// Produces a separate node with the same text and ahv value; the string itself is shared,
    /// which is harmless because strings are immutable.
    /// </summary>
    public override DynamicValue Clone()
    {
        StringPropertyNode copy = new StringPropertyNode();
        copy.SetText(text);
        copy.ahv(ahv());
        return copy;
    }
}

/// <summary>
/// Equality, hashing and ToString all use id alone; kind is ignored, so two instances with
/// different kinds but the same id are equal.
/// </summary>
internal sealed class ResourceId
{
    private int id;

    private readonly int kind;

    public ResourceId(int _PID, int _DefaultPID)
    {
        SetId(_PID);
        kind = _DefaultPID;
    }

    public int GetId()
    {
        return id;
    }

    /// <summary>
    /// Because the hash code comes from id, changing it while the instance is a key in a hash-based
    /// collection makes that entry unreachable.
    /// </summary>
    public void SetId(int value)
    {
        id = value;
    }

    public int GetKind()
    {
        return kind;
    }

    public override bool Equals(object obj)
    {
        ResourceId pidAccessor = obj as ResourceId;
        if ((object)pidAccessor == null)
        {
            return false;
        }

        return IsSameAs(pidAccessor);
    }

    public bool IsSameAs(ResourceId pid)
    {
        return pid.GetId() == GetId();
    }

    /// <summary>
    /// Two nulls compare equal through ReferenceEquals. A single null compares unequal before
    /// IsSameAs can be reached with a null argument.
    /// </summary>
    public static bool operator ==(ResourceId obj1, ResourceId obj2)
    {
        if (ReferenceEquals(obj1, obj2))
        {
            return true;
        }
        if ((object)obj1 == null || (object)obj2 == null)
        {
            return false;
        }
        return obj1.IsSameAs(obj2);
    }

    public static bool operator !=(ResourceId obj1, ResourceId obj2)
    {
        return !(obj1 == obj2);
    }

    public override int GetHashCode()
    {
        return GetId().GetHashCode();
    }

    public override string ToString()
    {
        return GetId().ToString();
    }
}

/// <summary>
/// Decodes a base-85 text whose digits are the characters '!' to 'u', in groups of five, each group
/// producing four big-endian bytes.
/// </summary>
internal static class Base85Decoder
{
    /// <summary>
    /// Successive powers of 85 from 85^4 down to 85^0, which weight the five digits of a group from
    /// most to least significant.
    /// </summary>
    private static readonly uint[] Powers = new uint[]
    {
        52200625u,
        614125u,
        7225u,
        85u,
        1u
    };

    public static byte[] Decode(string arg)
    {
        if (arg == null)
        {
            throw new Exception();
        }

        // The initial capacity is only a size estimate; the stream grows if the output is larger.
        MemoryStream memoryStream = new MemoryStream(arg.Length * 4 / 5);

        try
        {
            int num = 0;
            uint num2 = 0u;

            string text = arg;
            for (int num3 = 0; num3 < text.Length; num3++)
            {
                char @char = text[num3];

                // A 'z' at the start of a group writes four zero bytes; num2 is always 0 at that
                // point. Inside a group, 'z' falls through to the range check and throws, because
                // it lies above 'u'.
                if (@char == 'z' && num == 0)
                {
                    WriteBlock(memoryStream, num2, 0);
                }
                else
                {
                    // Any character outside '!' to 'u', including whitespace, aborts decoding with
                    // a plain Exception.
                    if (@char < '!' || @char > 'u')
                    {
                        throw new Exception();
                    }

                    // Adds the digit times its power. checked makes a group above 2^32 - 1 throw
                    // OverflowException instead of wrapping; "uuuuu" is one such group.
                    num2 = checked(num2 + (uint)((long)Powers[num] * (@char - '!')));
                    num++;

                    if (num == 5)
                    {
                        WriteBlock(memoryStream, num2, 0);
                        num = 0;
                        num2 = 0u;
                    }
                }
            }

            // A trailing group of one digit cannot encode a byte and is rejected.
            if (num == 1)
            {
                throw new Exception();
            }

            // A short trailing group is padded with the highest digit, 84, and then num - 1 bytes
            // are written. For example, "!!" becomes 84 × (7225 + 85 + 1) = 614124, whose top byte
            // is 0, so one zero byte is emitted.
            if (num > 1)
            {
                for (int i = num; i < 5; i++)
                {
                    num2 = checked(num2 + 84u * Powers[i]);
                }

                WriteBlock(memoryStream, num2, 5 - num);
            }

            return memoryStream.ToArray();
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// Writes largest as big-endian bytes and leaves out as many low-order bytes as smallest says
    /// (0 to 3). With smallest 0, all four bytes are written.
    /// </summary>
    private static void WriteBlock(Stream funIndex, uint largest, int smallest)
    {
        funIndex.WriteByte((byte)(largest >> 24));

        if (smallest == 3)
        {
            return;
        }

        funIndex.WriteByte((byte)(largest >> 16 & 255u));

        if (smallest == 2)
        {
            return;
        }

        funIndex.WriteByte((byte)(largest >> 8 & 255u));

        if (smallest == 1)
        {
            return;
        }

        funIndex.WriteByte((byte)(largest & 255u));
    }
}

/// <summary>
/// A plain holder of a title, two flags and a Descriptor array; the setters do no checks and store
/// the array reference as given.
/// </summary>
internal sealed class ProtocolOptions : TypeTagBase
{
    private string title;

    private bool isEnabled;

    private bool isVisible;

    private Descriptor[] items;

    /// <summary>
    /// Both indexes default to -1 until they are set; nothing here checks them against items.
    /// </summary>
    private int minIndex = -1;

    private int maxIndex = -1;

    public ProtocolOptions() : base()
    { }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public Descriptor[] GetItems()
    {
        return items;
    }

    public void SetItems(Descriptor[] value)
    {
        items = value;
    }

    public int GetMinIndex()
    {
        return minIndex;
    }

    public void SetMinIndex(int value)
    {
        minIndex = value;
    }

    public int GetMaxIndex()
    {
        return maxIndex;
    }

    public void SetMaxIndex(int value)
    {
        maxIndex = value;
    }

    /// <summary>
    /// Always returns 0 for this type.
    /// </summary>
    public override byte Kind()
    {
        return 0;
    }
}
