/*
 * Turns the storage tree nodes handed to it through the IStorageVisitor callbacks into either
 * console lines or rows of one shared DataTable. Each Visit overload first drops null items, then
 * in SummaryMode prints a one-line summary through ConsoleOutput; otherwise it calls one of the
 * private Add methods, and that method builds the table's columns the first time any row is added.
 * After the visits, callers read the accumulated rows through GetDataToDisplay. When
 * HideArchiveGeneration is set, restore-point rows are grouped by generation job id, and
 * GroupChanged is raised so a subscriber can take each finished group before the table is emptied
 * for the next one.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using TorbeRo.Backup.Engine.DiskImageFileSystemBrowser;
using TorbeRo.Backup.CommandLine.Properties;

namespace TorbeRo.Backup.CommandLine.Visitors
{
    /// <summary>
    /// A single visitor instance keeps state across calls. Whichever Add method or Visit overload
    /// creates m_table first fixes its columns, and every later row is placed into those columns by
    /// position only, whatever kind of item it came from.
    /// </summary>
    [Obfuscation(Exclude = true)]
    class ListElementVisitor : IStorageVisitor
    {
		/// <summary>
		/// Marker strings written into the KeyType or Type columns. td_Bunch also acts as a
		/// sentinel in AddBunchToResults, which blanks a description equal to it.
		/// </summary>
		protected const string td_Dir    = "<DIR>";
        protected const string td_Bunch  = "<Bunch>";
        protected const string td_RP     = "<RestorePoint>";
        protected const string td_Generation = "<G>";
        protected const string strDeleted   = " (Deleted)";
        protected const string str_Encrypted = "Encrypted ";
        protected const string str_Compressed = "Compressed ";
        protected const string str_RP = "<RestorePoint>";

        /// <summary>
        /// Raised only from AddRestorePointToResults while HideArchiveGeneration is on, just before
        /// the table is cleared and relabelled for a new generation.
        /// </summary>
        public event EventHandler GroupChanged;

        /// <summary>
        /// While true, every Visit overload returns before adding rows, so m_table stays null
        /// unless rows were added earlier in table mode. Some file overloads print nothing at all
        /// in this mode.
        /// </summary>
        public bool SummaryMode { get; set; }

        /// <summary>
        /// When set, Visit(ArchiveGeneration) outputs nothing in either mode. Restore points are
        /// instead grouped by the table's TableName, and each change of generation raises
        /// GroupChanged.
        /// </summary>
        public bool HideArchiveGeneration { get; set; }

        /// <summary>
        /// When set, Visit(ContainerItem) lists every prefix, including ones that the owner and
        /// restore-only checks would otherwise skip.
        /// </summary>
        public bool AlwaysShowPrefixLevel { get; set; }

        /// <summary>
        /// Created lazily by the first row-adding call and never replaced afterwards.
        /// OnGroupChanged only clears its rows.
        /// </summary>
        DataTable m_table;

        /// <summary>
        /// Returns null if no row has been added yet, for example after visiting only in
        /// SummaryMode.
        /// </summary>
        public DataTable GetDataToDisplay()
        {
            return m_table;
        }

        /// <summary>
        /// Adds one bunch row of the form name, KeyType marker, description, type, id, building the
        /// five-column bunch schema on first use.
        /// </summary>
        void AddBunchToResults(string bunch, string type, string id, string typeDescription)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Bunch , typeof (string));
                m_table.Columns.Add(Resources.str_KeyType, typeof (string));
                m_table.Columns.Add(string.Empty, typeof(string));
                m_table.Columns.Add(Resources.str_Type, typeof (string));
                m_table.Columns.Add(Resources.str_Id, typeof (string));
            }

            // A description equal to "<Bunch>" in any letter case becomes empty, because the
            // KeyType column already carries that marker. For example, Visit(BackupSetItem) passes
            // td_Bunch and ends up with an empty cell, while Visit(FolderItem2) passes "<DIR>",
            // which is kept.
            if (td_Bunch.Equals(typeDescription, StringComparison.OrdinalIgnoreCase))
                typeDescription = string.Empty;

            m_table.Rows.Add(bunch, td_Bunch, typeDescription, type, id);
        }

        /// <summary>
        /// Adds one restore-point row. The generation argument serves only as a group key held in
        /// TableName and is never stored as a cell.
        /// </summary>
        void AddRestorePointToResults(string rp, DateTime date, string state, string type, string details, string generation)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Restore_point , typeof (string));
                m_table.Columns.Add(Resources.str_KeyType       , typeof (string));
                m_table.Columns.Add(Resources.str_Date          , typeof (string));
                m_table.Columns.Add(Resources.str_State         , typeof (string));
                m_table.Columns.Add(Resources.str_Type          , typeof (string));
                m_table.Columns.Add(Resources.str_Details       , typeof (string));
                // The first generation seen names the table, so a later restore point can be
                // compared against it.
                m_table.TableName = generation;
            }
            else if (HideArchiveGeneration && !m_table.TableName.Equals(generation))
            {
                OnGroupChanged();
                m_table.TableName = generation;
            }

            // ToLocalTime treats UTC and Unspecified kinds as UTC and leaves Local values
            // unchanged. The converted value is then formatted as text.
            m_table.Rows.Add(rp, td_RP, SizeFormatter.FormatDate(date.ToLocalTime()), state, type, details);
        }

        /// <summary>
        /// Adds a name, date, type, size row for folders and files. A null date or size leaves that
        /// cell null instead of formatting a placeholder.
        /// </summary>
        void AddFolderOrFileToResults(string displayName, DateTime? modifyDateUtc, string type, long? size)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Name, typeof (string));
                m_table.Columns.Add(Resources.str_Date, typeof (string));
                m_table.Columns.Add(Resources.str_Type, typeof (string));
                m_table.Columns.Add(Resources.str_Size, typeof (string));
            }

            m_table.Rows.Add(
                displayName, 
                modifyDateUtc == null ? null : SizeFormatter.FormatDate(modifyDateUtc.Value.ToLocalTime()), 
                type, 
                size == null ? null : SizeFormatter.GetSizeInStorageFormat(size.Value));
        }

        /// <summary>
        /// Adds a file-version row under the Id, Date, Size, Details columns. The second argument
        /// fills the Date column, and Visit(FileItem2) passes the already formatted version date
        /// there.
        /// </summary>
        void AddFileVersionToResults(string id, string name, long? originalSize, string details)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Id, typeof(string));
                m_table.Columns.Add(Resources.str_Date, typeof (string));
                m_table.Columns.Add(Resources.str_Size, typeof (string));
                m_table.Columns.Add(Resources.str_Details, typeof (string));
            }

            m_table.Rows.Add(
                id, 
                name, 
                originalSize == null ? null : SizeFormatter.GetSizeInStorageFormat(originalSize.Value),
                details);
        }

        /// <summary>
        /// Disk rows always carry the "&lt;DIR&gt;" marker in the KeyType column, like the volume,
        /// host, machine and snapshot rows below.
        /// </summary>
        void AddDiskToResults(string diskId, string detail)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Disk, typeof(string));
                m_table.Columns.Add(Resources.str_KeyType, typeof(string));
                m_table.Columns.Add(Resources.str_Details, typeof(string));
            }

            m_table.Rows.Add(diskId, td_Dir, detail);
        }

        void AddVolumeToResults(string volumeId, string detail)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Volume, typeof (string));
                m_table.Columns.Add(Resources.str_KeyType, typeof(string));
                m_table.Columns.Add(Resources.str_Details, typeof (string));
            }

            m_table.Rows.Add(volumeId, td_Dir, detail);
        }

        void AddHostToResults(string host)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Host, typeof (string));
                m_table.Columns.Add(Resources.str_KeyType, typeof(string));
            }

            m_table.Rows.Add(host, td_Dir);
        }

        /// <summary>
        /// A null size leaves the Size on storage cell empty, which is how
        /// Visit(EncryptionStreamItem) and Visit(ArchiveItem) call it.
        /// </summary>
        void AddMachineToResults(string machineId, long? sizeOnStorage)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Machine, typeof(string));
                m_table.Columns.Add(Resources.str_KeyType, typeof(string));
                m_table.Columns.Add(Resources.str_SizeOnStorage, typeof (string));
            }

            m_table.Rows.Add(machineId, td_Dir, sizeOnStorage == null ? null : SizeFormatter.GetSizeInStorageFormat(sizeOnStorage.Value));
        }

        void AddSnapshotToResults(string name, string id, string details)
        {
            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Id, typeof(string));
                m_table.Columns.Add(Resources.str_KeyType, typeof(string));
                m_table.Columns.Add(Resources.str_Snapshot, typeof (string));
                m_table.Columns.Add(Resources.str_Details, typeof (string));
            }

            m_table.Rows.Add(id, td_Dir, name, details);
        }

        /// <summary>
        /// Summary line of the form "prefix: name", used by most node kinds in SummaryMode.
        /// </summary>
        void ConsoleWriteSummary(string prefix, BackupItem item)
        {
            ConsoleOutput.WriteLine($"{prefix}: {item.GetName()}");
        }

        void ConsoleWriteSummaryBunch(ArchiveContainer storageItem)
        {
            ConsoleOutput.WriteLine($"Bunch: {storageItem.GetData().GetName()}");
        }

        void ConsoleWriteSummaryPath(string path)
        {
            ConsoleOutput.WriteLine($"Path: {path}");
        }

        void ConsoleWriteSummaryRestorePoint(BackupItem storageItem)
        {
            ConsoleWriteSummary(Resources.str_Restore_point, storageItem);
        }

        /// <summary>
        /// Shared by the four archive restore-point overloads. In table mode it joins the need-sync
        /// and empty flags into the details text and passes the generation's job id as the grouping
        /// key.
        /// </summary>
        void ConsoleWriteArchiveRestorePoint(ArchiveRestorePointItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryRestorePoint(storageItem);
                return;
            }

            var rp = storageItem.GetData();
            var sb = new StringBuilder();

            // The two resource strings are appended with no separator, so the details cell holds
            // whichever flags apply, one after the other.
            if (rp.NeedSync())
                sb.Append(Resources.str_NeedSync);

            if (rp.IsEmpty())
                sb.Append(Resources.str_Empty);

            AddRestorePointToResults(
                storageItem.GetName(),
                storageItem.GetData().GetModifyDate(),
                storageItem.GetData().GetState().ToString(),
                rp.IsFull() ? Resources.str_Full : Resources.str_Incremental,
                sb.ToString(),
                rp.GetGeneration().GetJobId());
        }

        /// <summary>
        /// Lists a storage account with its used space and id. In SummaryMode it only prints the
        /// formatted account id, and an account without credentials adds nothing.
        /// </summary>
        public void Visit(AccountItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleOutput.WriteLine(string.Format(Resources.strAccountName, storageItem.GetId()));
                return;
            }

            if (storageItem.GetCredentials() == null)
                return;

            bool isValid;
            // A failed validity check is reported on the error stream and treated as invalid, so
            // listing goes on with the next account instead of stopping.
            try
            {
                isValid = storageItem.GetCredentials().IsValid();
            }
            catch (Exception e)
            {
                isValid = false;
                ConsoleWriter.WriteErrorLine($"Connection failed: {e.Message}");
            }

            string spaceUsed;
            try
            {
                var size = storageItem.GetSpaceUsed();
                // A negative size is shown as "Unknown"; an exception becomes "Unknown (message)",
                // and both remain possible cell values.
                spaceUsed = size <0 ? "Unknown" : SizeFormatter.GetSizeInStorageFormat(size);
            }
            catch (Exception e)
            {
                spaceUsed = string.Format("Unknown ({0})", e.Message);
            }

            // Space used is shown as N/A when the connection is not a storage connection, when the
            // credentials are invalid, or when they are restore-only. In every other case the text
            // from the block above is used.
            var resultSpaceUsed = string.Format(storageItem.GetCredentials().NonStorageConnection ? Resources.str_N_A
                    : !isValid ? Resources.str_N_A
                    : storageItem.GetCredentials().IsRestoreOnly ? Resources.str_N_A
                    : spaceUsed
                );

            var accountName = isValid ? resultSpaceUsed : Resources.str_N_A;

            string login = null;
            // The login line is printed once, before the first account row creates the table, and
            // only when the IsMbs setting is on.
            if (ProductSettings.GetInstance().IsMbs && m_table == null)
            {
                login = $"Login: {CredentialStore.GetInstance().GetLogin(null)}";
            }

            if (m_table == null)
            {
                if(login != null) 
                    ConsoleOutput.WriteLine(login);

                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Account, typeof (string));
                m_table.Columns.Add(Resources.str_Space_used, typeof(string));
                m_table.Columns.Add(Resources.str_Id, typeof(string));
            }

            m_table.Rows.Add(storageItem.GetCredentials().DisplayName, accountName, storageItem.GetCredentials().ID);
        }

        public void Visit(ContainerItem storageItem)
        {
            if (storageItem == null)
                return;

            // A prefix is skipped unless AlwaysShowPrefixLevel is set, the container is owned by a
            // simple user, or its credentials are restore-only. Any one of the three is enough to
            // list it.
            if (!AlwaysShowPrefixLevel && !storageItem.IsOwnedBySimpleUser() && !storageItem.GetCredentials().IsRestoreOnly)
                return;            

            if (SummaryMode)
            {
                // A null in an interpolated string prints as nothing, so only the default prefix
                // gets the "(default)" suffix.
                ConsoleOutput.WriteLine($"Prefix: {storageItem.GetId()} {(storageItem.IsDefaultPrefix() ? "(default)" : null)}");
                return;
            }

            if (m_table == null)
            {
                // These two column headers are literal text rather than Resources entries, so they
                // are not localised like the other headers.
                m_table = new DataTable();
                m_table.Columns.Add("Prefix", typeof (string));
                m_table.Columns.Add("IsDefault", typeof(string));
            }

            m_table.Rows.Add(storageItem.GetId(), storageItem.IsDefaultPrefix() ? "default" : null);
        }

        public void Visit(DiskItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Disk, storageItem);
                return;
            }

            AddDiskToResults(storageItem.GetName(), storageItem.GetData().GetDetails().ToString());
        }

        public void Visit(EncryptionRecordItem storageItem)
        {
            ConsoleWriteArchiveRestorePoint(storageItem);
        }

        public void Visit(EncryptionBlockItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Host, storageItem);
                return;
            }

            AddHostToResults(storageItem.GetName());
        }

        public void Visit(EncryptionStreamItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Machine, storageItem);
                return;
            }

            AddMachineToResults(storageItem.GetName(), null);
        }

        public void Visit(EncryptionChunkItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Disk, storageItem);
                return;
            }

            AddDiskToResults(storageItem.GetName(), storageItem.GetData().GetDetails().ToString());
        }

        public void Visit(BackupSourceItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Volume, storageItem);
                return;
            }

            AddVolumeToResults(storageItem.GetName(), storageItem.GetData().GetDetails());
        }

        public void Visit(BackupSourceGroup storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryPath(storageItem.GetData().GetLogicalPath());
                return;
            }

            AddFolderOrFileToResults(storageItem.GetName(), null, td_Dir, null);
        }

        /// <summary>
        /// The null check is on the item's data rather than on the item itself, and nothing is
        /// printed in SummaryMode.
        /// </summary>
        public void Visit(BackupSourceSet storageItem)
        {
            var archiveVolumeFsiFile = storageItem.GetData();
            if (archiveVolumeFsiFile == null)
                return;

            if (SummaryMode)
            {
                return;
            }

            AddFolderOrFileToResults(storageItem.GetName(), archiveVolumeFsiFile.GetFile().LastWriteTime, string.Empty, archiveVolumeFsiFile.GetFile().Length);
        }

        /// <summary>
        /// Reaching this node kind always throws, in both modes.
        /// </summary>
        public void Visit(UnsupportedItem storageItem)
        {
            throw new NotSupportedException();
        }

        public void Visit(DeviceItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleOutput.WriteLine($"Versions of file {storageItem.GetFile().GetName()}:");
                return;
            }

            // Without a latest version, the file is listed by name only. Otherwise the version's
            // date and its OriginalSize are used, falling back to GetSize() when OriginalSize is
            // null.
            var version = storageItem.GetFile().GetLatestVersion();
            if (version == null)
            {
                AddFolderOrFileToResults(storageItem.GetFile().GetName(), null, string.Empty, null);
            }
            else
            {
                AddFolderOrFileToResults(storageItem.GetFile().GetName(), version.ModifyDateUTC, string.Empty, version.OriginalSize ?? version.GetSize());
            }
        }

        public void Visit(FolderItem2 storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleOutput.WriteLine($"{Resources.str_Folder}: {storageItem.GetFolder().GetPath()}");
                return;
            }

            // A folder directly under a ConnectionWrapper is listed as a Folder bunch whose
            // description stays "<DIR>". Any deeper folder becomes an ordinary folder row with its
            // size.
            if (!(storageItem.GetParent() is ConnectionWrapper))
            {
                AddFolderOrFileToResults(storageItem.GetFolder().GetName(), null, td_Dir, storageItem.GetFolder().GetSize());
                return;
            }

            AddBunchToResults(storageItem.GetName(), Resources.str_Folder, null, td_Dir);
        }

        public void Visit(FileItem2 storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                return;
            }

            var vInfo = storageItem.GetData();

            if (vInfo == null)
                return;

            var sb = new StringBuilder();
            // Builds the details text: if either flag is unknown it is "unknown"; both true give
            // "compressed, encrypted"; one true gives that word alone; both false leave it empty.
            if (!vInfo.IsCompressed.HasValue || !vInfo.IsEncrypted.HasValue) 
            {
                sb.Append("unknown");
            }
            else
            {
                if (vInfo.IsCompressed.Value && vInfo.IsEncrypted.Value)
                {
                    sb.Append("compressed, encrypted");
                }
                else
                {
                    if (vInfo.IsCompressed.Value)
                        sb.Append("compressed");
                    else if (vInfo.IsEncrypted.Value)
                        sb.Append("encrypted");
                }
            }

            var verDate = SizeFormatter.FormatDate(vInfo.ModifyDateUTC.ToLocalTime());
            AddFileVersionToResults(storageItem.GetName(), verDate, vInfo.OriginalSize, sb.ToString());
        }

        public void Visit(BackupSetItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Bunch, storageItem);
                return;
            }

            AddBunchToResults(storageItem.GetName(), Resources.str_HyperV, null, td_Bunch);
        }

        public void Visit(BackupPlanItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Host, storageItem);
                return;
            }

            AddHostToResults(storageItem.GetName());
        }

        public void Visit(FileSystemEntrySet storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Machine, storageItem);
                return;
            }

            AddMachineToResults(storageItem.GetName(), storageItem.GetData().GetSize());
        }

        public void Visit(FileSystemEntryCollection storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryRestorePoint(storageItem);
                return;
            }

            var opts = new StringBuilder();
            // A null encrypted or compressed flag counts as false. Both set gives "Encrypted
            // Compressed " with a trailing space.
            if (storageItem.GetData().GetEncrypted().HasValue && storageItem.GetData().GetEncrypted().Value)
            {
                opts.Append(str_Encrypted);
            }
            if (storageItem.GetData().IsCompressed().HasValue && storageItem.GetData().IsCompressed().Value)
            {
                opts.Append(str_Compressed);
            }

            // An empty generation key never differs from itself, so a run of these restore points
            // alone never raises GroupChanged.
            AddRestorePointToResults(
                storageItem.GetName(),
                storageItem.GetData().ModifyDateUTC,
                storageItem.GetData().GetState().ToString(),
                storageItem.GetData().IsFull ? Resources.str_Full : Resources.str_Incremental,
                opts.ToString(),
                string.Empty);
        }

        public void Visit(ArchiveItem2 storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Snapshot, storageItem);
                return;
            }

            AddSnapshotToResults(storageItem.GetName(), storageItem.GetData().Id,
                storageItem.GetData().Active ? Resources.str_Active : string.Empty);
        }

        public void Visit(ArchiveEntryItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Disk, storageItem);
                return;
            }

            AddDiskToResults(storageItem.GetName(), string.Empty);
        }

        public void Visit(IHostNodeD storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Bunch, storageItem);
                return;
            }

            AddBunchToResults(storageItem.GetName(), Resources.str_VMware, null, td_Bunch);
        }

        public void Visit(IMachineNodeD storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Host, storageItem);
                return;
            }

            AddHostToResults(storageItem.GetName());
        }

        public void Visit(IMachineNodeE storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Machine, storageItem);
                return;
            }

            AddMachineToResults(storageItem.GetName(), storageItem.GetData().GetSize());
        }

        public void Visit(IRestorePointNodeF storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryRestorePoint(storageItem);
                return;
            }

            StringBuilder opts = new StringBuilder();
            if (storageItem.GetData().GetEncrypted().HasValue && storageItem.GetData().GetEncrypted().Value)
            {
                opts.Append(str_Encrypted);
            }
            if (storageItem.GetData().IsCompressed().HasValue && storageItem.GetData().IsCompressed().Value)
            {
                opts.Append(str_Compressed);
            }

            AddRestorePointToResults(
                storageItem.GetName(),
                storageItem.GetData().ModifyDateUTC,
                storageItem.GetData().GetState().ToString(),
                storageItem.GetData().IsFull ? Resources.str_Full : Resources.str_Incremental,
                opts.ToString(),
                string.Empty);
        }

        public void Visit(IDiskNodeE storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Disk, storageItem);
                return;
            }

            AddDiskToResults(storageItem.GetName(), storageItem.GetDescription());
        }

        public void Visit(DiskImageVolumeItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Volume, storageItem);
                return;
            }

            // Both branches read Name and DisplayName. The VolumeHolder cast picks them from that
            // type when the data is one, and otherwise from the data's own static type.
            var volNode = storageItem.GetData() as VolumeHolder;
            if (volNode != null)
            {
                AddVolumeToResults(volNode.Name, volNode.DisplayName);
            }
            else
            {
                var fsi = storageItem.GetData();
                AddVolumeToResults(fsi.Name, fsi.DisplayName);
            }
        }

        public void Visit(ChangeTrackingItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryPath(storageItem.GetData().AbsolutePath);
                return;
            }

            var folder = storageItem.GetData();
            AddFolderOrFileToResults(folder.DisplayName, folder.LastWriteTime, td_Dir, null);
        }

        /// <summary>
        /// Being an explicit interface implementation, this overload runs only when the visitor is
        /// called through an IStorageVisitor reference.
        /// </summary>
        void IStorageVisitor.Visit(ChangeLogItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleOutput.WriteLine($"File: {storageItem.GetData().AbsolutePath}");
                return;
            }

            var file = storageItem.GetData();
            AddFolderOrFileToResults(file.DisplayName, file.LastWriteTime, null, file.Length);
        }

        public void Visit(ArchivePasswordRequest storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_ImageBased, storageItem);
                return;
            }

            AddBunchToResults(storageItem.GetName(), Resources.str_ImageBased, null, td_Bunch);
        }

        public void Visit(DiskImageGroup storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryRestorePoint(storageItem);
                return;
            }

            StringBuilder opts = new StringBuilder();
            if (storageItem.GetData().Encrypted)
                opts.Append(str_Encrypted);
            if (storageItem.GetData().Compressed)
                opts.Append(str_Compressed);

            AddRestorePointToResults(
                storageItem.GetName(),
                storageItem.GetData().ModifyDateUTC,
                string.Empty,
                storageItem.GetData().IsFull  ? Resources.str_Full : Resources.str_Incremental,
                opts.ToString(),
                string.Empty);
        }

        public void Visit(DiskImageBackupItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Disk, storageItem);
                return;
            }

            AddDiskToResults(storageItem.GetName(), storageItem.GetData().ToString());
        }

        public void Visit(DiskInfoItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Volume, storageItem);
                return;
            }

            AddVolumeToResults(storageItem.GetName(), storageItem.GetData().ToString());
        }

        public void Visit(DiscDirectoryItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryPath(storageItem.GetData().FullName);
                return;
            }

            var info = storageItem.GetData();
            AddFolderOrFileToResults(info.Name, info.LastWriteTimeUtc, td_Dir, null);
        }

        public void Visit(DiscFileItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                return;
            }

            var file = storageItem.GetData();
            AddFolderOrFileToResults(file.Name, file.LastWriteTimeUtc, string.Empty, file.Length);
        }

        public void Visit(IDiskNode storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Disk, storageItem);
                return;
            }

            AddDiskToResults(storageItem.GetName(), storageItem.GetData().GetDetails());
        }

        public void Visit(CredentialItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Volume, storageItem);
                return;
            }

            AddVolumeToResults(storageItem.GetName(), storageItem.GetData().GetDetails());
        }

        public void Visit(CredentialSetItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryPath(storageItem.GetData().GetLogicalPath());
                return;
            }

            AddFolderOrFileToResults(storageItem.GetName(), null, td_Dir, null);
        }

        public void Visit(CredentialEntryItem storageItem)
        {
            var discFileInfo = storageItem.GetData();
            if (discFileInfo == null)
                return;

            if (SummaryMode)
            {
                return;
            }

            AddFolderOrFileToResults(storageItem.GetName(), discFileInfo.GetFile().LastWriteTimeUtc, string.Empty, discFileInfo.GetFile().Length);
        }

        /// <summary>
        /// A null item returns quietly, while any real item always throws NotSupportedException.
        /// </summary>
        public void Visit(ParentStorageItem storageItem)
        {
            if (storageItem == null)
                return;

            throw new NotSupportedException();
        }

        public void Visit(ArchiveContainer storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryBunch(storageItem);
                return;
            }

            // The bunch name comes from the container's data and the id from the item's own name,
            // while the type column holds the description of the backup-type enum value.
            AddBunchToResults(
                storageItem.GetData().GetName(),
                EnumFormatter.GetDescription(storageItem.GetData().GetBackupType()),
                storageItem.GetName(),
                td_Bunch);
        }

        public void Visit(ArchiveGeneration storageItem)
        {
            if (storageItem == null)
                return;

            // This check comes before the SummaryMode check, so hidden generations print nothing
            // in either mode.
            if (HideArchiveGeneration)
                return;

            if (SummaryMode)
            {
                ConsoleOutput.WriteLine($"Generation: {storageItem.GetData().GetJobId()}");
                return;
            }

            if (m_table == null)
            {
                m_table = new DataTable();
                m_table.Columns.Add(Resources.str_Generation, typeof(string));
                m_table.Columns.Add(Resources.str_KeyType, typeof(string));
                m_table.Columns.Add(Resources.str_Name, typeof(string));
                m_table.Columns.Add(Resources.str_State, typeof(string));
                m_table.Columns.Add(Resources.str_Details, typeof(string));
            }

            var generation = storageItem.GetData();
            var sb = new StringBuilder();

            // Flags are joined with "; " separators, e.g. a generation that needs sync and is
            // encrypted shows "need sync; encrypted; ".
            if (generation.NeedSync())
                sb.Append("need sync; ");

            if (generation.IsEncrypted().HasValue && generation.IsEncrypted().Value)
                sb.Append("encrypted; ");

            m_table.Rows.Add(storageItem.GetName(), td_Generation, generation.GetJobId(), generation.GetState().ToString(), sb.ToString());
        }

        public void Visit(ArchiveRestorePointRecord storageItem)
        {
            ConsoleWriteArchiveRestorePoint(storageItem);
        }

        public void Visit(FolderInfoItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummaryPath(storageItem.GetData().GetFullPath());
                return;
            }

            var item = storageItem.GetData();
            AddFolderOrFileToResults(item.GetName(), item.GetModifyDate(), td_Dir, null);
        }

        public void Visit(FileInfoItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                return;
            }

            var item = storageItem.GetData();
            AddFolderOrFileToResults(item.GetName(), item.GetModifyDate(), string.Empty, item.GetLength());
        }

        public void Visit(ArchiveRestorePointBackup storageItem)
        {
            ConsoleWriteArchiveRestorePoint(storageItem);
        }

        public void Visit(ArchiveRestorePointSet storageItem)
        {
            ConsoleWriteArchiveRestorePoint(storageItem);
        }

        public void Visit(ArchiveHostItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Host, storageItem);
                return;
            }

            AddHostToResults(storageItem.GetName());
        }

        public void Visit(ArchiveItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Machine, storageItem);
                return;
            }

            AddMachineToResults(storageItem.GetName(), null);
        }

        public void Visit(CatalogItem storageItem)
        {
            if (storageItem == null)
                return;

            if (SummaryMode)
            {
                ConsoleWriteSummary(Resources.str_Snapshot, storageItem);
                return;
            }

            AddSnapshotToResults(storageItem.GetName(), storageItem.GetData().GetId(), storageItem.GetData().IsActive() ? Resources.str_Active : string.Empty);
        }

        /// <summary>
        /// Copying the delegate to a local first means a subscriber that unsubscribes on another
        /// thread cannot null it between the check and the call.
        /// </summary>
        protected virtual void OnGroupChanged()
        {
            var handler = GroupChanged;

            // With no subscriber the method returns before Clear, so rows from earlier generations
            // stay in the table and only TableName moves to the new generation.
            if (handler == null) 
                return;

            handler(this, EventArgs.Empty);
            // Clearing happens right after the handler returns, so a subscriber must read or copy
            // the rows during the call. The columns survive, and the next restore-point row is
            // added to the emptied table.
            m_table.Clear();
        }
    }
}
