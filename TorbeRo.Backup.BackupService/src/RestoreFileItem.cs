/// <summary>
/// Pairs a block-level file with its archive version; the manifest request leaves Version null.
/// </summary>
class RestoreFileItem
{
    public BlockLevelFile BlockFile { get; set; }
    public ArchiveFileInfo Version { get; set; }
}
