/*
 * Turns disk images and metadata paths into FileEntry2 archive entries. CreateFileEntry sends
 * DiskImageItem sources to BuildArchiveItem and leaves all others to the base engine.
 * WriteDiskImage and AddMetadataItem build entries and queue them in the GetPendingBytes
 * collection.
 */
using TorbeRo.Backup.BackupService.Engines.Archives;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Client.Archiving.JsonSyntax;

abstract class ArchiveEntryBuilderBase : ArchiveBackupEngine
{
    protected ArchiveEntryBuilderBase(BaseBackupPlan plan, BackupTaskContext context)
        : base(plan, context)
    {
    }

    protected override FileEntry2 CreateFileEntry(FileInfoSource backupItem)
    {
        // `as` gives null for any other item type, which falls through to the base entry.
        var diskItem = backupItem.Item as DiskImageItem;
        if (diskItem != null)
        {
            return BuildArchiveItem(diskItem, backupItem.StoragePath, backupItem.XmlMetadata);
        }
        return base.CreateFileEntry(backupItem);
    }

    protected FileEntry2 BuildArchiveItem(DiskImageItem item, string path, string xmlMeta)
    {
        // Plan must be a BaseBackupPlan or this cast throws; its ArchiveBlockSize sets the block
        // size.
        var si = new Div0Archive(item.Path, ((BaseBackupPlan)Plan).ArchiveBlockSize, path);
        // The third argument is true unless the current phase is Incremental.
        var mon = new RestoreMapBuilder(GetHandlers(), si, SendPlanStarted() != BackupPhases.Incremental);
        si.SparseProgressMonitor = mon;

        var backup = new FileEntry2(si)
        {
            Metadata = new ItemMetadata { Xml = xmlMeta }
        };

        // The same monitor instance is shared by the source item and the entry.
        backup.SparseProgressMonitor = mon;

        return backup;
    }

    protected FileEntry2 CreateMetadataItem(string path, string xmlMeta)
    {
        var si = new PathArchiveItem(path);
        var backup = new FileEntry2(si) { Metadata = new ItemMetadata { Xml = xmlMeta } };
        return backup;
    }

    protected long WriteDiskImage(SparseStreamWrapper file, string originalFileName, string storagePath, string xmlMeta)
    {
        var item = new DiskImageItem(originalFileName, file);
        var entry = BuildArchiveItem(item, storagePath, xmlMeta);
        // The size is read from the built entry before it is queued and is returned to the caller.
        var size = entry.Size;
        GetPendingBytes().Add(entry);
        return size;
    }

    protected void AddMetadataItem(string path, string xmlMeta)
    {
        GetPendingBytes().Add(CreateMetadataItem(path, xmlMeta));
    }
}
