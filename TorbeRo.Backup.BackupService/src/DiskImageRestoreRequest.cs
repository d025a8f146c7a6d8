/// <summary>
/// Groups a block-level file with a volume reference and an archive version.
/// </summary>
class DiskImageRestoreRequest
{
    public BlockLevelFile BlockFile { get; set; }
    public FileReference Volume { get; set; }
    public ArchiveFileInfo Version { get; set; }
}
