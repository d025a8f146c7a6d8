namespace GarraLia.RemotingSharedLib.Business.SaveSetContent
{
    /// <summary>
    /// A file or folder selected for backup.
    /// </summary>
    public class SelectionItem
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// A name pattern whose matching files are left out of the backup.
    /// </summary>
    public class SelectionFilter
    {
        public string Pattern { get; set; }
    }
}
