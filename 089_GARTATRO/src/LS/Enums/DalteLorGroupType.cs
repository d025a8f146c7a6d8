namespace LS.Enums
{
    /// <summary>
    /// The kind of a DalteLor group, posted by the add-group dialog of Scanning/Echo as
    /// typeofgroupasset. No file tells the numbers: these are the next free ones.
    /// </summary>
    public enum DalteLorGroupType
    {
        Windows = 0,
        OSQuery = 1
    }
}
