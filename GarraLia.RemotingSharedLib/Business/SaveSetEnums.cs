namespace GarraLia.RemotingSharedLib.Business
{
    /// <summary>
    /// What a backup set saves.
    /// </summary>
    public enum SaveSetType
    {
        File
    }

    /// <summary>
    /// Where a backup set stores its copies: a local or network disk, or the cloud storage.
    /// </summary>
    public enum SaveSetStorageType
    {
        Disk,
        Cloud
    }

    /// <summary>
    /// How often a schedule task runs; its ScheduleSpan tells the hours, weekdays or month days.
    /// </summary>
    public enum TaskFrequency
    {
        Daily,
        Weekly,
        Monthly
    }
}
