/*
 * Walks a chain of storage items downward and records, for each item type it meets, the first item
 * of that type, so callers can later look up the item at a given level by its type. Each Visit
 * overload checks for null, stores the item through AddParent under the overload's own type, then
 * calls GetChild().Accept(this), which hands control back to whichever overload matches the child.
 * Only the AccountItem and UnsupportedItem overloads do not descend, so the walk ends there. Two
 * flags change what is stored, and both must be set before the first Accept call starts the walk.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorbeRo.Backup.Engine;

namespace TorbeRo.Backup.CommandLine.Visitors
{
    /// <summary>
    /// The only result is the Parents map. One instance therefore collects one walk, and the caller
    /// reads the map after the Accept call returns.
    /// </summary>
    [Obfuscation]
    internal class ParentListVisitor : IStorageVisitor
    {
        /// <summary>
        /// Starts with an empty map. Nothing is recorded until an item's Accept is called with this
        /// visitor.
        /// </summary>
        public ParentListVisitor()
        {
            Parents = new Dictionary<Type, BackupItem>();
        }

        /// <summary>
        /// When false, ContainerItem levels are passed through without being recorded, so Parents
        /// has no ContainerItem key. Their children are still visited either way.
        /// </summary>
        public bool AlwaysShowPrefixLevel { get; set; }
        /// <summary>
        /// When true, ArchiveGeneration levels are left out of Parents while their children are
        /// still walked. The flag is read at each visit, so every generation in the chain is
        /// skipped, not just the first.
        /// </summary>
        public bool HideArchiveGeneration { get; set; }
        /// <summary>
        /// Keys are the type named in the Visit overload, not storageItem.GetType(), so lookups
        /// must use those exact types. The setter is protected, so only this class or a subclass
        /// can replace the map. Entries are never removed, so reusing an instance keeps results
        /// from earlier walks and blocks them from being overwritten.
        /// </summary>
        public Dictionary<Type, BackupItem> Parents { get; protected set; }

        /// <summary>
        /// Keeps the first item stored for a key and silently ignores later ones. Because the walk
        /// runs from the starting item down through its children, the entry for a type is the one
        /// nearest the start. For example, if the chain holds FolderInfoItem A and then
        /// FolderInfoItem B, Parents[typeof(FolderInfoItem)] is A.
        /// </summary>
        protected void AddParent(Type key, BackupItem storageItem)
        {
            if (!Parents.ContainsKey(key))
            {
                Parents.Add(key, storageItem);
            }
        }

        /// <summary>
        /// Records the account but never asks for a child, so reaching an AccountItem ends the
        /// walk.
        /// </summary>
        public void Visit(AccountItem storageItem)
        {
            // A null item records nothing and ends that branch. Every overload except the
            // UnsupportedItem one has this same guard.
            if (storageItem == null) return;

            AddParent(typeof (AccountItem), storageItem);
        }

        /// <summary>
        /// A container is always descended into. Only whether it is recorded depends on
        /// AlwaysShowPrefixLevel.
        /// </summary>
        public void Visit(ContainerItem storageItem)
        {
            if (storageItem == null) return;

            if (AlwaysShowPrefixLevel)
            {
                AddParent(typeof (ContainerItem), storageItem);
            }
            
            storageItem.GetChild().Accept(this);
        }

        public void Visit(ParentStorageItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ParentStorageItem), storageItem);

            // Which overload runs next is decided by the child's Accept, not by this class. The
            // order in which levels are reached therefore follows the item chain, not the order of
            // methods here.
            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveContainer storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveContainer), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveGeneration storageItem)
        {
            if (storageItem == null) return;

            // Skipping the record here but still descending keeps the levels below a generation
            // reachable when the flag hides it.
            if (!HideArchiveGeneration)
            {
                AddParent(typeof(ArchiveGeneration), storageItem);
            }
            
            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveRestorePointRecord storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof (ArchiveRestorePointRecord), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(FolderInfoItem storageItem)
        {
            if (storageItem == null) return;
            
            AddParent(typeof (FolderInfoItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// Unlike FolderInfoItem, a FileInfoItem is never recorded, so Parents has no FileInfoItem
        /// key. The walk still continues to its child.
        /// </summary>
        public void Visit(FileInfoItem storageItem)
        {
            if (storageItem == null) return;

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveRestorePointBackup storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveRestorePointBackup), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveRestorePointSet storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveRestorePointSet), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveHostItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveHostItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// ArchiveItem and ArchiveItem2 use separate keys, so both can be present after one walk.
        /// </summary>
        public void Visit(ArchiveItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(CatalogItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(CatalogItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiskItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiskItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(EncryptionRecordItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(EncryptionRecordItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(EncryptionBlockItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(EncryptionBlockItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(EncryptionStreamItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(EncryptionStreamItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(EncryptionChunkItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(EncryptionChunkItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(BackupSourceItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(BackupSourceItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(BackupSourceGroup storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(BackupSourceGroup), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(BackupSourceSet storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(BackupSourceSet), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// Has no null check and no descent. An unsupported item ends the walk and leaves Parents
        /// as it was.
        /// </summary>
        public void Visit(UnsupportedItem storageItem)
        {
        }

        public void Visit(DeviceItem storageItem)
        {
            if (storageItem == null) return;

            // Unlike the other overloads, the child is cast to BackupItem before Accept. If the
            // child is not a BackupItem, the cast throws InvalidCastException. That exception
            // leaves the walk, and the entries added so far stay in Parents.
            AddParent(typeof(DeviceItem), storageItem);

            ((BackupItem)storageItem.GetChild()).Accept(this);
        }

        public void Visit(FolderItem2 storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(FolderItem2), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(FileItem2 storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(FileItem2), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(BackupSetItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(BackupSetItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(BackupPlanItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(BackupPlanItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(FileSystemEntrySet storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(FileSystemEntrySet), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(FileSystemEntryCollection storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(FileSystemEntryCollection), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// Has its own key, apart from ArchiveItem's, so the two archive levels never replace each
        /// other.
        /// </summary>
        public void Visit(ArchiveItem2 storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveItem2), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchiveEntryItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchiveEntryItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// Interface-typed overloads such as this one are keyed by the interface. A caller must
        /// look the item up with typeof(IHostNodeD), not with the type of the class that implements
        /// it.
        /// </summary>
        public void Visit(IHostNodeD storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(IHostNodeD), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(IMachineNodeD storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(IMachineNodeD), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(IMachineNodeE storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(IMachineNodeE), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(IRestorePointNodeF storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(IRestorePointNodeF), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(IDiskNodeE storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(IDiskNodeE), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiskImageVolumeItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiskImageVolumeItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ChangeTrackingItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ChangeTrackingItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ChangeLogItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ChangeLogItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(ArchivePasswordRequest storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(ArchivePasswordRequest), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiskImageGroup storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiskImageGroup), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiskImageBackupItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiskImageBackupItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiskInfoItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiskInfoItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiscDirectoryItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiscDirectoryItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(DiscFileItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(DiscFileItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// IDiskNode, IDiskNodeE and DiskItem are three distinct keys. Each disk level is found
        /// only under the exact type of the overload that recorded it.
        /// </summary>
        public void Visit(IDiskNode storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(IDiskNode), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(CredentialItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(CredentialItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        public void Visit(CredentialSetItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(CredentialSetItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

        /// <summary>
        /// The credential levels also descend, so the walk ends only where a child dispatches to an
        /// overload that does not call GetChild, or where an exception is thrown.
        /// </summary>
        public void Visit(CredentialEntryItem storageItem)
        {
            if (storageItem == null) return;

            AddParent(typeof(CredentialEntryItem), storageItem);

            storageItem.GetChild().Accept(this);
        }

    }
}
