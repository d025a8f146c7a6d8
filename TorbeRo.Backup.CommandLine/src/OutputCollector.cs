/*
 * Builds one flat result that describes an item in a backup storage tree by visiting that item and
 * then climbing through its parents. Each Visit turns a node into an info record and passes it,
 * with the node's parent, to FirstOrAllClaims, which relies on the shared firstPartProcessed flag.
 * The item visited from outside is appended to a list such as Files or Disks. Each ancestor
 * reached on the way up fills a single field such as Folder or Disk, and the first value set is
 * kept. All records pile up in one lazily created UniversalListInfo, which BuildResult stamps with
 * a status and wraps, and Serialize formats as JSON or text.
 */
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;


/// <summary>
/// Visitor that records the visited node in the plural collections and the chain of its ancestors
/// in the singular fields of the same result object; a single instance keeps accumulating across
/// visits because the result is never cleared.
/// </summary>
public class OutputCollector : IStorageVisitor
{
    #region Fields

    /// <summary>
    /// Consulted only by Visit(ArchiveGeneration): while it is true, an ancestor generation is not
    /// stored in the singular Generation field, although the walk still continues past it.
    /// </summary>
    private bool generationPending;
    /// <summary>
    /// Mode flag for the walk: false while handling the item that was visited from outside, and
    /// true while its parents are being visited, so each Visit knows whether it is the subject or
    /// part of the context.
    /// </summary>
    private bool firstPartProcessed;
    /// <summary>
    /// Created on first use by GetResultInfo and then shared by every Visit; stays null until the
    /// first access.
    /// </summary>
    private UniversalListInfo listInfo;

    #endregion

    #region Properties

    /// <summary>
    /// Plain accessor pair for the generationPending switch, set from outside before visiting.
    /// </summary>
    public bool GetGenerationPending()
    {
        return generationPending;
    }

    public void SetGenerationPending(bool value)
    {
        generationPending = value;
    }

    /// <summary>
    /// Private wrapper over firstPartProcessed; FirstOrAllClaims and several Visit methods set it
    /// to true before walking up and set it back to false afterwards.
    /// </summary>
    private bool ForceFirstPartProcessed
    {
        get { return firstPartProcessed; }
        set { firstPartProcessed = value; }
    }

    /// <summary>
    /// Lazy creation with ??= semantics: the first call stores a new UniversalListInfo, and every
    /// later call returns that same instance, so all writes land in one object.
    /// </summary>
    protected UniversalListInfo GetResultInfo()
    {
        return listInfo ?? (listInfo = new UniversalListInfo());
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Can be called after any number of visits; it does not reset the collected data, so a second
    /// call reports the same records again plus any added since.
    /// </summary>
    public IBuildResult BuildResult()
    {
        // The status string depends only on Errors: a null or empty list selects one resource
        // text, and one or more entries select the other.
        GetResultInfo().Result = GetResultInfo().Errors == null || GetResultInfo().Errors.Count == 0
                              ? StringTable.Text99()
                              : StringTable.Text98();
        
        // Wraps the shared result object, so later visits also change what this holder sees.
        return new UniversalListHolder(GetResultInfo());
    }

    /// <summary>
    /// Returns the InfoList in "json" or "text" format
    /// </summary>
    /// <param name="rawJson">Determines format of output</param>
    /// <returns>Return a InfoList in the corresponding format</returns>
    public string Serialize(bool rawJson)
    {
        // Goes through BuildResult, so the status field is recomputed on every serialization.
        var outRes = BuildResult();

        return (outRes == null) ? null : outRes.FormatValue(rawJson);
    }        
    
    #endregion

    #region Help methods

    /// <summary>
    /// Shared by the four restore-point Visit overloads that pass an ArchiveRestorePointItem; it
    /// fills state, generation id and full-or-incremental type from the affected object and
    /// converts ModifyDate from its stored form to local time.
    /// </summary>
    private void AddRestorePoint(ArchiveRestorePointItem item)
    {
        var restore = new RestorePointInfo
                          {
                              Name = item.DisplayName,
                              State = item.AffectedObject.State.ToString(),
                              GenerationId = item.AffectedObject.Generation.Id,
                              Type = item.AffectedObject.IsFull
                                         ? Resources.str_Full
                                         : Resources.str_Incremental,
                              ModifyDate = item.ModifyDate.ToLocalTime()
                          };

        // When both flags hold, the sync text is set first and the empty text is then combined
        // with it through the format string; when only IsEmpty holds, Detail is still null here,
        // and string.Format renders a null argument as an empty string before TrimEnd removes
        // trailing spaces.
        if (item.AffectedObject.NeedSync)
            restore.Detail = Resources.str_NeedSync.TrimEnd(' ');

        if (item.AffectedObject.IsEmpty)
            restore.Detail = string.Format(StringTable.Text100(), restore.Detail, Resources.str_Empty).TrimEnd(' ');

        // The parent is the next node climbed to when this restore point is the item being listed.
        FirstOrAllClaims(restore, "restorepoint", item.Parent);
    }

    /// <summary>
    /// Core of the walk. With the flag set, this node is an ancestor: its record is stored in the
    /// singular field of its kind only if that field is still empty, and the walk goes on to the
    /// target. With the flag clear, this node is the subject: the ancestors are walked first under
    /// the flag, and the record is then appended to the matching list. The type string picks the
    /// field; the claim is cast through object to that field's type, so a mismatched pair throws
    /// InvalidCastException.
    /// </summary>
    private void FirstOrAllClaims<T>(T claim, string type, BackupItem target)
    {
        // Ancestor branch: each case below keeps the nearest ancestor of its kind, because the
        // walk goes from child to parent and later hits find the field already set.
        if (ForceFirstPartProcessed)
        {
            if(type == "bunch")
            {
                if(GetResultInfo().Bunch == null)
                    GetResultInfo().Bunch = (BunchesList.Bunch)(object)claim;
                target.Accept(this);
                return;
            }
            
            if(type == "restorepoint")
            {
                if(GetResultInfo().RestorePoint == null)
                    GetResultInfo().RestorePoint = (RestorePointInfo)(object)claim;
                target.Accept(this);
                return;
            }
            
            if(type == "disk")
            {
                if(GetResultInfo().Disk == null)
                    GetResultInfo().Disk = (DiskInfo)(object)claim;
                target.Accept(this);
                return;
            }
            
            if(type == "volume")
            {
                if(GetResultInfo().Volumes == null)
                    GetResultInfo().Volume = (VolumeInfo)(object)claim;
                target.Accept(this);
                return;
            }
            
            if(type == "file")
            {
                if(GetResultInfo().File == null)
                    GetResultInfo().File = (FileInfo)(object)claim;
                target.Accept(this);
                return;
            }
            
            if(type == "host")
            {
                if(GetResultInfo().Host == null)
                    GetResultInfo().Host = (HostInfo)(object)claim;
                target.Accept(this);
                return;
            }
            
            if(type == "machine")
            {
                if(GetResultInfo().Machine == null)
                    GetResultInfo().Machine = (MachineInfo)(object)claim;
                target.Accept(this);
                return;
            }

            if (type == "snapshot")
            {
                if(GetResultInfo().Snapshot == null)
                    GetResultInfo().Snapshot = (SnapshotInfo)(object)claim;
                target.Accept(this);
                return;
            }
        }

        // Subject branch. Example: visiting a file whose parent is a folder whose parent is a
        // container under an account sets Folder, Prefix and Account during this Accept, then adds
        // the file to Files below.
        ForceFirstPartProcessed = true;
        target.Accept(this);
        // Sets the flag to false rather than restoring an earlier value, which matches the
        // top-level call where it started false.
        ForceFirstPartProcessed = false;
        
        // The list for each kind is created on first use, so a kind that was never visited stays
        // null in the result rather than empty.
        if(type == "bunch")
        {
            if(GetResultInfo().Bunches == null)
                GetResultInfo().Bunches = new List<BunchesList.Bunch>();
            GetResultInfo().Bunches.Add((BunchesList.Bunch)(object)claim);
            return;
        }
        
        if(type == "restorepoint")
        {
            if(GetResultInfo().RestorePoints == null)
                GetResultInfo().RestorePoints = new List<RestorePointInfo>();
            GetResultInfo().RestorePoints.Add((RestorePointInfo)(object)claim);
            return;
        }
        
        if(type == "disk")
        {
           if(GetResultInfo().Disks == null)
               GetResultInfo().Disks = new List<DiskInfo> ();
            GetResultInfo().Disks.Add((DiskInfo)(object)claim);
            return;
        }
        
        if(type == "volume")
        {
            if(GetResultInfo().Volumes == null)
                GetResultInfo().Volumes = new List<VolumeInfo>();
            GetResultInfo().Volumes.Add ((VolumeInfo)(object)claim);
            return;
        }
        
        if(type == "file")
        {
            if(GetResultInfo().Files == null)
                GetResultInfo().Files = new List<FileInfo>();
            GetResultInfo().Files.Add ((FileInfo)(object)claim);
            return;
        }
        
        if(type == "host")
        {
            if(GetResultInfo().Hosts == null)
                GetResultInfo().Hosts = new List<HostInfo>();
            GetResultInfo().Hosts.Add ((HostInfo)(object)claim);
            return;
        }
        
        if(type == "machine")
        {
            if(GetResultInfo().Machines == null)
                GetResultInfo().Machines = new List<MachineInfo>();
            GetResultInfo().Machines.Add ((MachineInfo)(object)claim);
            return;
        }

        if (type == "snapshot")
        {
            if(GetResultInfo().Snapshots == null)
                GetResultInfo().Snapshots = new List<SnapshotInfo>();
            GetResultInfo().Snapshots.Add ((SnapshotInfo)(object)claim);
            return;
        }
    }

    /// <summary>
    /// Folder counterpart of the generic overload; it takes raw strings because folder records are
    /// built here, and the singular and plural cases use different strings.
    /// </summary>
    private void FirstOrAllClaims(string name, string type, string path, BackupItem target)
    {
        if (ForceFirstPartProcessed)
        {
            // As an ancestor, the folder is recorded by its path, and only the nearest one is
            // kept.
            if (GetResultInfo().Folder == null)
                GetResultInfo().Folder = new FolderInfo { Name = path };
            target.Accept(this);
            return;
        }

        // As the subject, the parents are walked first so the context is filled before the folder
        // is listed.
        ForceFirstPartProcessed = true;
        target.Accept(this);
        ForceFirstPartProcessed = false;

        if (GetResultInfo().Folders == null)
            GetResultInfo().Folders = new List<FolderInfo>();
        // In the list, the folder is recorded by its display name, not by the path used for the
        // singular Folder field.
        GetResultInfo().Folders.Add(new FolderInfo { Name = name });
    }
    #endregion

    #region Visit methods

    /// <summary>
    /// An account ends the upward walk: this method never visits a parent.
    /// </summary>
    public void Visit(AccountItem target)
    {
        var conn = target.Conn;
        // Without a connection, nothing is recorded in either mode.
        if (conn == null)
            return;
        
        // add connection
        if (ForceFirstPartProcessed)
        {
            // Reached as the top of an ancestor chain; the first account found is kept.
            if (GetResultInfo().Account == null)
                GetResultInfo().Account = new AccountInfo {Name = conn.DisplayName, ID = conn.ID};
        }
        else
        {
            // Reached only when an account itself is the visited item, so Accounts lists accounts
            // without any context.
            if (GetResultInfo().Accounts == null)
                GetResultInfo().Accounts = new List<AccountInfo>();
            GetResultInfo().Accounts.Add(new AccountInfo {Name = conn.DisplayName, ID = conn.ID});
        }
    }

    /// <summary>
    /// A container is recorded as a prefix with its default marker.
    /// </summary>
    public void Visit(ContainerItem target)
    {
        if(ForceFirstPartProcessed)
        {
            // The parent is climbed only the first time a prefix is stored. A second walk from a
            // sibling therefore stops here, because the prefix and everything above it are already
            // set.
            if (GetResultInfo().Prefix == null)
            {
                GetResultInfo().Prefix = new PrefixInfo { Name = target.DisplayName, Default = target.isDefaultPrefix };
                target.Parent.Accept(this);
            }
            // Returns in both cases, so a container reached as an ancestor is never also added to
            // Prefixes.
            return;
        }
        
        // As the visited item, the container is listed without visiting its parent, so Account
        // stays unset by this call.
        if (GetResultInfo().Prefixes == null)
            GetResultInfo().Prefixes = new List<PrefixInfo>();
        GetResultInfo().Prefixes.Add(new PrefixInfo { Name = target.DisplayName, Default = target.isDefaultPrefix });
    }

    /// <summary>
    /// Archive containers become bunches whose type text comes from EnumFormatter applied to the
    /// container kind.
    /// </summary>
    public void Visit(ArchiveContainer target)
    {
        var bunch = new BunchesList.Bunch { Name = target.AffectedObject.Name, Id = target.AffectedObject.ID, Type = EnumFormatter.Format(target.AffectedObject.Container) };
        FirstOrAllClaims(bunch, "bunch", target.Parent);
    }

    /// <summary>
    /// Generations follow the same subject and ancestor pattern as FirstOrAllClaims, but inline,
    /// because the ancestor case also checks generationPending.
    /// </summary>
    public void Visit(ArchiveGeneration target)
    {
        var generation = new GenerationInfo { Name = target.AffectedObject.Name, Id = target.AffectedObject.Id };
        
        if(ForceFirstPartProcessed)
        {
            // With generationPending true, the singular Generation is skipped, but the walk to the
            // parent below still runs.
            if (!GetGenerationPending() && GetResultInfo().Generation == null)
                GetResultInfo().Generation = generation;
            target.Parent.Accept(this);
            return;
        }

        // The parents are visited before the generation is listed, so the context fields are
        // filled first.
        ForceFirstPartProcessed = true;
        target.Parent.Accept(this);
        ForceFirstPartProcessed = false;

        if (GetResultInfo().Generations == null)
            GetResultInfo().Generations = new List<GenerationInfo>();
        GetResultInfo().Generations.Add(generation);
    }

    /// <summary>
    /// The null check guards only the call; a null target is recorded nowhere.
    /// </summary>
    public void Visit(ArchiveRestorePointRecord target)
    {
        if (target != null)
            AddRestorePoint(target);
    }

    /// <summary>
    /// Folders are described by the affected object's Path for the ancestor field and by the
    /// display name for the list.
    /// </summary>
    public void Visit(FolderInfoItem target)
    {
        FirstOrAllClaims(target.DisplayName,
                         "folder",
                         target.AffectedObject.Path,
                         target.Parent);
    }

    /// <summary>
    /// File date comes from the affected object's UTC modify date.
    /// </summary>
    public void Visit(FileInfoItem target)
    {
        var file = new FileInfo { Name = target.DisplayName, 
                                  Date = target.AffectedObject.ModifyDateUTC,
                                  Size = target.AffectedObject.Size };
        FirstOrAllClaims(file, "file", target.Parent);
    }

    public void Visit(ArchiveRestorePointBackup target)
    {
        if (target != null)
            AddRestorePoint(target);
    }

    /// <summary>
    /// Disk nodes keep the display name as Id and the affected object's name as Detail.
    /// </summary>
    public void Visit(IDiskNode target)
    {
        var disk = new DiskInfo { Id = target.DisplayName, Detail = target.AffectedObject.Name };
        FirstOrAllClaims(disk, "disk", target.Parent);
    }

    /// <summary>
    /// Credential items are reported as volumes.
    /// </summary>
    public void Visit(CredentialItem target)
    {
        var volume = new VolumeInfo { Id = target.DisplayName, Detail = target.AffectedObject.Name };
        FirstOrAllClaims(volume, "volume", target.Parent);
    }

    /// <summary>
    /// Credential sets are reported as folders, using the Path of the affected object.
    /// </summary>
    public void Visit(CredentialSetItem target)
    {
        FirstOrAllClaims(target.DisplayName,
                         "folder",
                         target.AffectedObject.Path,
                         target.Parent);
    }

    /// <summary>
    /// Credential entries are reported as files, with date and size taken from the underlying file.
    /// </summary>
    public void Visit(CredentialEntryItem target)
    {
        var file = new FileInfo { Name = target.DisplayName, Date = target.AffectedObject.File.LastWriteTimeUtc, Size = target.AffectedObject.File.Length};
        FirstOrAllClaims(file, "file", target.Parent);
    }

    public void Visit(ArchiveRestorePointSet target)
    {
        if (target != null)
            AddRestorePoint(target);
    }

    /// <summary>
    /// Archive hosts are recorded with the host resource text as HostType.
    /// </summary>
    public void Visit(ArchiveHostItem target)
    {
        var host = new HostInfo { Name = target.DisplayName, HostType = Resources.str_Host };
        FirstOrAllClaims(host, "host", target.Parent);
    }

    /// <summary>
    /// Archive items are recorded as machines with only a name.
    /// </summary>
    public void Visit(ArchiveItem target)
    {
        var machine = new MachineInfo{Name = target.DisplayName};
        FirstOrAllClaims(machine,"machine", target.Parent);
    }

    /// <summary>
    /// Catalog items become snapshots, with IsActive copied from the affected object.
    /// </summary>
    public void Visit(CatalogItem target)
    {
        var snapshot = new SnapshotInfo { Name = target.DisplayName, IsActive = target.AffectedObject.Active };
        FirstOrAllClaims(snapshot, "snapshot", target.Parent);
    }

    public void Visit(DiskItem target)
    {
        var disk = new DiskInfo { Id = target.DisplayName, Detail = target.AffectedObject.Name };
        FirstOrAllClaims(disk, "disk", target.Parent);
    }

    public void Visit(EncryptionRecordItem target)
    {
        if (target != null)
            AddRestorePoint(target);
    }

    /// <summary>
    /// Encryption blocks, streams and chunks map to host, machine and disk records in the same way
    /// as the archive nodes above.
    /// </summary>
    public void Visit(EncryptionBlockItem target)
    {
        var host = new HostInfo { Name = target.DisplayName, HostType = Resources.str_Host };
        FirstOrAllClaims(host, "host", target.Parent);
    }

    public void Visit(EncryptionStreamItem target)
    {
        var machine = new MachineInfo{Name = target.DisplayName};
        FirstOrAllClaims(machine,"machine", target.Parent);
    }

    public void Visit(EncryptionChunkItem target)
    {
        var disk = new DiskInfo { Id = target.DisplayName, Detail = target.AffectedObject.Name };
        FirstOrAllClaims(disk, "disk", target.Parent);
    }

    /// <summary>
    /// Backup sources are volumes; source groups become folders and source sets become files.
    /// </summary>
    public void Visit(BackupSourceItem target)
    {
        var vol = new VolumeInfo { Id = target.DisplayName, Detail = target.AffectedObject.Name };
        FirstOrAllClaims(vol, "volume", target.Parent);
    }

    public void Visit(BackupSourceGroup target)
    {
        FirstOrAllClaims(target.DisplayName,
                         "folder",
                         target.AffectedObject.Path,
                         target.Parent);
    }

    public void Visit(BackupSourceSet target)
    {
        var file = new FileInfo {Name = target.DisplayName, Date = target.AffectedObject.File.LastWriteTime, Size = target.AffectedObject.File.Length};
        FirstOrAllClaims(file, "file", target.Parent);
    }

    /// <summary>
    /// Records nothing and does not visit a parent, so a walk that reaches this item stops, with
    /// higher levels left unset.
    /// </summary>
    public void Visit(UnsupportedItem target)
    {
    }

    /// <summary>
    /// Device items are listed as files that describe their last version.
    /// </summary>
    public void Visit(DeviceItem target)
    {
        BackupVersion metadata = target.AffectedObject.LastVersion;

        // The reported size prefers OriginalSize and falls back to Size when OriginalSize is null.
        FileInfo file = new FileInfo
                            {
                                Name = target.DisplayName, 
                                Date = metadata.ModifyDateUTC, 
                                Size = metadata.OriginalSize ?? metadata.Size
                            };
        // The parent is cast to BackupItem, so a parent of any other type makes this throw
        // InvalidCastException.
        FirstOrAllClaims(file, "file", (BackupItem)target.Parent);
    }

    /// <summary>
    /// This folder kind records its RemotePath as the ancestor value.
    /// </summary>
    public void Visit(FolderItem2 target)
    {
        FirstOrAllClaims(target.DisplayName,
                         "folder",
                         target.AffectedObject.RemotePath,
                         target.Parent);
    }

    /// <summary>
    /// Each visited file version is reported as a VersionInfo, with the same subject and ancestor
    /// handling done inline.
    /// </summary>
    public void Visit(FileItem2 target)
    {
        BackupVersion metadata = target.AffectedObject;
        VersionInfo version = new VersionInfo
                                  {
                                      Date = metadata.ModifyDateUTC, 
                                      Size = metadata.OriginalSize, 
                                      IsCompressed = metadata.IsCompressed, 
                                      IsEncrypted = metadata.IsEncrypted
                                  };

        // As an ancestor, only the first version reached is kept, and the walk continues upward.
        if (ForceFirstPartProcessed)
        {
            if (GetResultInfo().Version == null)
                GetResultInfo().Version = version;
            target.Parent.Accept(this);
            return;
        }

        // As the subject, the parents are walked first and the version is then appended to
        // Versions.
        ForceFirstPartProcessed = true;
        target.Parent.Accept(this);
        ForceFirstPartProcessed = false;

        if (GetResultInfo().Versions == null)
            GetResultInfo().Versions = new List<VersionInfo>();
        GetResultInfo().Versions.Add(version);
    }

    /// <summary>
    /// The bunch kinds for backup sets, host nodes and password requests differ only in the
    /// resource text used as Type.
    /// </summary>
    public void Visit(BackupSetItem target)
    {
        var bunch = new BunchesList.Bunch { Id = target.DisplayName, Type = Resources.str_HyperV };
        FirstOrAllClaims(bunch, "bunch", target.Parent);
    }

    /// <summary>
    /// Backup plans and file system entry sets map to host and machine records.
    /// </summary>
    public void Visit(BackupPlanItem target)
    {
        var host = new HostInfo { Name = target.DisplayName, HostType = Resources.str_Host };
        FirstOrAllClaims(host, "host", target.Parent);
    }

    public void Visit(FileSystemEntrySet target)
    {
        var machine = new MachineInfo{Name = target.DisplayName};
        FirstOrAllClaims(machine,"machine", target.Parent);
    }

    /// <summary>
    /// Unlike AddRestorePoint, this builds its record without a generation id or detail, and takes
    /// its state from MachineState.
    /// </summary>
    public void Visit(FileSystemEntryCollection target)
    {
        var restore = new RestorePointInfo
                          {
                              Name = target.DisplayName, 
                              State = target.AffectedObject.MachineState.ToString(), 
                              Type = target.AffectedObject.IsFull
                                         ? Resources.str_Full
                                         : Resources.str_Incremental,
                              ModifyDate = target.ModifyDate.ToLocalTime()
                          };
        FirstOrAllClaims(restore, "restorepoint", target.Parent);
    }

    /// <summary>
    /// Recorded as a snapshot with the same fields as CatalogItem.
    /// </summary>
    public void Visit(ArchiveItem2 target)
    {
        var item = new SnapshotInfo {Name = target.DisplayName, IsActive = target.AffectedObject.Active};
        FirstOrAllClaims(item, "snapshot", target.Parent);
    }

    public void Visit(ArchiveEntryItem target)
    {
        // The disk Detail here is the affected object's ToString result rather than a name.
        var disk = new DiskInfo { Id = target.DisplayName, Detail = target.AffectedObject.ToString()};
        FirstOrAllClaims(disk, "disk", target.Parent);
    }

    public void Visit(IHostNodeD target)
    {
        var bunch = new BunchesList.Bunch { Id = target.DisplayName, Type = Resources.str_VMware };
        FirstOrAllClaims(bunch, "bunch", target.Parent);
    }

    public void Visit(IMachineNodeD target)
    {
        var host = new HostInfo { Name = target.DisplayName, HostType = Resources.str_Host };
        // Interface-typed nodes expose a parent that is cast to BackupItem before the walk, as in
        // Visit(DeviceItem).
        FirstOrAllClaims(host, "host", (BackupItem)target.Parent);
    }

    public void Visit(IMachineNodeE target)
    {
        var machine = new MachineInfo{ Name = target.DisplayName};
        FirstOrAllClaims(machine, "machine", (BackupItem)target.Parent);
    }

    /// <summary>
    /// Built the same way as the FileSystemEntryCollection record, then climbs through the cast
    /// parent.
    /// </summary>
    public void Visit(IRestorePointNodeF target)
    {
        var restore = new RestorePointInfo
                          {
                              Name = target.DisplayName, 
                              State = target.AffectedObject.MachineState.ToString(), 
                              Type = target.AffectedObject.IsFull
                                         ? Resources.str_Full
                                         : Resources.str_Incremental,
                              ModifyDate = target.ModifyDate.ToLocalTime()
                          };
        FirstOrAllClaims(restore, "restorepoint", (BackupItem)target.Parent);
    }

    public void Visit(IDiskNodeE target)
    {
        var disk = new DiskInfo { Id = target.DisplayName, Detail = target.AffectedObject.ToString()};
        FirstOrAllClaims(disk, "disk", (BackupItem)target.Parent);
    }

    /// <summary>
    /// Image volumes take Detail from the affected object's display name.
    /// </summary>
    public void Visit(DiskImageVolumeItem target)
    {
        var vol = new VolumeInfo { Id = target.DisplayName, Detail = target.AffectedObject.DisplayName };
        FirstOrAllClaims(vol, "volume", target.Parent);
    }

    public void Visit(ChangeTrackingItem target)
    {
        FirstOrAllClaims(target.DisplayName,
                         "folder",
                         target.AffectedObject.AbsolutePath,
                         target.Parent);
    }

    public void Visit(ChangeLogItem target)
    {
        var file = new FileInfo {Name = target.DisplayName, Date = target.AffectedObject.LastWriteTime, Size = target.AffectedObject.Length};
        FirstOrAllClaims(file, "file", target.Parent);
    }

    public void Visit(ArchivePasswordRequest target)
    {
        var bunch = new BunchesList.Bunch { Id = target.DisplayName, Type = Resources.str_ImageBased };
        FirstOrAllClaims(bunch, "bunch", target.Parent);
    }

    /// <summary>
    /// Image groups are restore points with no state, generation or detail; only the name, type and
    /// local modify date are set.
    /// </summary>
    public void Visit(DiskImageGroup target)
    {
        var restore = new RestorePointInfo
                          {
                              Name = target.DisplayName, 
                              Type = target.AffectedObject.IsFull
                                         ? Resources.str_Full
                                         : Resources.str_Incremental,
                              ModifyDate = target.ModifyDate.ToLocalTime()
                          };
        FirstOrAllClaims(restore, "restorepoint", target.Parent);
    }

    public void Visit(DiskImageBackupItem target)
    {
        var disk = new DiskInfo { Id = target.DisplayName, Detail = target.AffectedObject.ToString()};
        FirstOrAllClaims(disk, "disk", target.Parent);
    }

    /// <summary>
    /// Although the local variable is named disk, the record is a VolumeInfo and goes into the
    /// volume fields.
    /// </summary>
    public void Visit(DiskInfoItem target)
    {
        var disk = new VolumeInfo { Id = target.DisplayName, Detail = target.AffectedObject.ToString() };
        FirstOrAllClaims(disk, "volume", target.Parent);
    }

    /// <summary>
    /// Disc directories use the FullName of the affected object as the ancestor folder path.
    /// </summary>
    public void Visit(DiscDirectoryItem target)
    {
        FirstOrAllClaims(target.DisplayName,
                         "folder",
                         target.AffectedObject.FullName,
                         target.Parent);
    }

    /// <summary>
    /// Disc files take the UTC last-write time and length of the affected object.
    /// </summary>
    public void Visit(DiscFileItem target)
    {
        var file = new FileInfo
                       {
                           Name = target.DisplayName, 
                           Date = target.AffectedObject.LastWriteTimeUtc, 
                           Size = target.AffectedObject.Length
                       };
        FirstOrAllClaims(file, "file", target.Parent);
    }

    #endregion
}
