/*
 * Builds a console listing of backup storage items, passing every row to one shared
 * ListElementVisitor that accumulates the data later returned by GetDataToDisplay. Each Visit
 * overload except UnsupportedItem does the same thing when OrderNumber is 1: it first writes the
 * item's ancestor chain in summary mode through WriteItemParent, then writes the item itself in
 * normal mode. AccountItem instead gets a "Storage accounts:" header line before its row.
 * HideArchiveGeneration and AlwaysShowPrefixLevel live only on the inner visitor and are copied
 * into each new ParentListVisitor, so they should be set before items are visited. GroupChanged
 * raised by the inner visitor is passed on to this visitor's subscribers.
 */
using System;
using System.Data;
using System.Linq;

namespace TorbeRo.Backup.CommandLine.Visitors
{
    [System.Reflection.Obfuscation]
    class ConsoleListsVisitor : IStorageVisitor
    {
        /// <summary>
        /// Raised again with this visitor as sender whenever the inner ListElementVisitor raises
        /// its own GroupChanged; the event args are passed through unchanged.
        /// </summary>
        public event EventHandler GroupChanged;
        
        /// <summary>
        /// One instance receives every row, including parent rows and item rows, for the whole life
        /// of this visitor. Its SummaryMode flag is overwritten before each write, so callers must
        /// not rely on the value left by an earlier call.
        /// </summary>
        protected ListElementVisitor WriteElementDescription = new ListElementVisitor();

        /// <summary>
        /// Wires the event relay once, so subscribers added to GroupChanged at any later time still
        /// receive events from the inner visitor.
        /// </summary>
        public ConsoleListsVisitor()
        {
            // Starts at 1, so the first visited item gets its parent chain or the account header
            // unless the caller changes the value first.
            OrderNumber = 1;
            WriteElementDescription.GroupChanged += (sender, args) =>
                                                        {
                                                            // Copying the delegate into a local before the null
                                                            // check means an unsubscribe between the check and
                                                            // the call cannot leave a null handler to invoke.
                                                            var handler = GroupChanged;
                                                            if (handler != null) handler(this, args);
                                                        };
        }
        
        /// <summary>
        /// Only the exact value 1 causes parent rows and the account header to be written. Any
        /// other value, including 0 or negatives, writes just the item's own row.
        /// </summary>
        public int OrderNumber { get; set; }
        
        /// <summary>
        /// Has no backing field of its own: reads and writes go straight to the inner visitor.
        /// WriteItemParent also copies the current value into each ParentListVisitor it creates.
        /// </summary>
        public bool HideArchiveGeneration
        {
            get { return WriteElementDescription.HideArchiveGeneration; }
            set { WriteElementDescription.HideArchiveGeneration = value; }
        }
        public bool AlwaysShowPrefixLevel
        {
            get { return WriteElementDescription.AlwaysShowPrefixLevel; }
            set { WriteElementDescription.AlwaysShowPrefixLevel = value; }
        }

        /// <summary>
        /// Returns whatever table the inner visitor has built from every Accept call made so far.
        /// </summary>
        public DataTable GetDataToDisplay()
        {
            return WriteElementDescription.GetDataToDisplay();
        }

        /// <summary>
        /// A null parent writes nothing and leaves SummaryMode as it was. Because the method is
        /// virtual, a subclass can change how the ancestor chain is shown.
        /// </summary>
        protected virtual void WriteItemParent(BackupItem storageItem)
        {
            if (storageItem == null)
                return;

            // A new ParentListVisitor is made on each call, so ancestor lists from one visit never
            // leak into the next.
            var parentListVisitor = new ParentListVisitor();
            parentListVisitor.AlwaysShowPrefixLevel = AlwaysShowPrefixLevel;
            parentListVisitor.HideArchiveGeneration = HideArchiveGeneration;
            storageItem.Accept(parentListVisitor);

            // With no ancestors found, the method returns before touching SummaryMode, so no
            // summary rows are written.
            if (parentListVisitor.Parents.Count == 0)
                return;

            // SummaryMode stays true after the loop ends. The WriteStorageItem call that every
            // Visit makes next sets it back to false before the item's own row is written, so that
            // call must come after this one.
            WriteElementDescription.SummaryMode = true;
            // Writes the ancestors in the reverse of the order ParentListVisitor collected them.
            // For example, a container with two collected ancestors causes three Accept calls on
            // the inner visitor: the second ancestor, then the first, both in summary mode, and
            // then the container itself in normal mode.
            foreach (var parent in parentListVisitor.Parents.Reverse())
            {
                parent.Value.Accept(WriteElementDescription);
            }
        }

        /// <summary>
        /// Sets the mode before Accept so that the inner visitor formats this row in the requested
        /// style. Every caller in this class passes false.
        /// </summary>
        private void WriteStorageItem(BackupItem storageItem, bool summaryMode = false)
        {
            WriteElementDescription.SummaryMode = summaryMode;
            storageItem.Accept(WriteElementDescription);
        }

        /// <summary>
        /// An account has no parent walk here; when OrderNumber is 1 a header line goes to the
        /// console, then the account row is written.
        /// </summary>
        public void Visit(AccountItem storageItem)
        {
            if (OrderNumber == 1)
                ConsoleOutput.WriteLine("Storage accounts:");
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ContainerItem storageItem)
        {
            // Casting to the keyed interface tells the compiler which GetParent to call. If the
            // item does not implement IKeyedItem of that type, the cast throws
            // InvalidCastException before anything is written.
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(FolderItem2 storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(FileItem2 storageItem)
        {
            // Here the parent is typed as DeviceItem instead of BackupItem. The same summary walk
            // then starts from that device.
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<DeviceItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(BackupSetItem storageItem)
        {
            // The parent is typed as ConnectionWrapper, as in several other overloads below.
            // Whatever GetParent returns is passed straight to WriteItemParent, which skips null.
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ConnectionWrapper>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(BackupPlanItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupSetItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(FileSystemEntrySet storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupPlanItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(FileSystemEntryCollection storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<FileSystemEntrySet>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveItem2 storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveEntryItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveItem2>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        /// <summary>
        /// The node overloads for host, machine, restore point and disk each pass the parent type
        /// shown in their cast, so the chain is walked one level up from the visited node.
        /// </summary>
        public void Visit(IHostNodeD storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ConnectionWrapper>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(IMachineNodeD storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<IHostNodeD>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(IMachineNodeE storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<IMachineNodeD>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(IRestorePointNodeF storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<IMachineNodeE>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(IDiskNodeE storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<IRestorePointNodeF>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(DiskImageVolumeItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ChangeTrackingItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ChangeLogItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchivePasswordRequest storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ConnectionWrapper>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        /// <summary>
        /// Each overload that uses a specific parent type relies on that typed GetParent; overloads
        /// that use BackupItem rely on the general one.
        /// </summary>
        public void Visit(DiskImageGroup storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchivePasswordRequest>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(DiskImageBackupItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<DiskImageGroup>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(DiskInfoItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<DiskImageBackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(DiscDirectoryItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(DiscFileItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(IDiskNode storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveRestorePointBackup>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(CredentialItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(CredentialSetItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(CredentialEntryItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<CredentialSetItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(DiskItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        /// <summary>
        /// The parent is typed as ArchiveGeneration. The encryption overloads that follow each name
        /// their own parent type in the same way.
        /// </summary>
        public void Visit(EncryptionRecordItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveGeneration>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(EncryptionBlockItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<EncryptionRecordItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(EncryptionStreamItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<EncryptionBlockItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(EncryptionChunkItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<EncryptionStreamItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(BackupSourceItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(BackupSourceGroup storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(BackupSourceSet storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupSourceGroup>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        /// <summary>
        /// Writes nothing and always throws NotSupportedException, even when OrderNumber is not 1,
        /// so a listing that reaches such an item stops at that point.
        /// </summary>
        public void Visit(UnsupportedItem storageItem)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The parent is typed as IVersionSource, and WriteItemParent receives it as its BackupItem
        /// parameter.
        /// </summary>
        public void Visit(DeviceItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<IVersionSource>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveContainer storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ConnectionWrapper>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveGeneration storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveContainer>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveRestorePointRecord storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveGeneration>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(FolderInfoItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(FileInfoItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveRestorePointBackup storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveGeneration>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveRestorePointSet storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveGeneration>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveHostItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveRestorePointSet>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(ArchiveItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<ArchiveHostItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        public void Visit(CatalogItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }

        /// <summary>
        /// Follows the same pattern as the other overloads: an optional summary walk of the
        /// ancestors, then one normal row for the item.
        /// </summary>
        public void Visit(ParentStorageItem storageItem)
        {
            if (OrderNumber == 1)
                WriteItemParent(((IKeyedItem<BackupItem>)storageItem).GetParent());
            WriteStorageItem(storageItem, false);
        }
    }
}
