namespace GarraLia.RemotingSharedLib.Business
{
    /// <summary>
    /// A backup set as the control station lists it for a computer.
    /// </summary>
    public class SaveSetElement
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public SaveSetStorageType StorageType { get; set; }
        public SaveSetStatus Status { get; set; }
    }

    public enum SaveSetStatus
    {
        Inactive,
        InProgress,
        Active
    }

    /// <summary>
    /// What creating a backup set on the agent needs to know of it.
    /// </summary>
    public class SaveSetInfo
    {
        public long SaveSetID { get; set; }
        public string SaveSetName { get; set; }
        public bool IsBackupOffline { get; set; }
        public string LocalStoragePath { get; set; }
        public SaveSetType SaveSetType { get; set; }
    }
}
