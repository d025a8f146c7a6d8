namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// The kind of error stored for an asset.
    /// </summary>
    public enum AssetErrorType
    {
        UnknownException = 0,
        Windows = 1,
        Connection = 2,
        Credential = 3,
        Vmware = 4,
        Exchange = 5,
        HyperVLog = 6,
        ErrorCollectingWindowsClusterLog = 7,
        DriverScanner = 8,
        UnableToFindCredentialForCitrix = 9,
        UnableToFindMasterHostAsset = 10,
        UnableToScanHost = 11,
        UnreachableNonWindowsDevice = 12,
        LinuxTtyRequired = 13,
        LinuxNoSudoRights = 14,
        LinuxWrongSudoPassword = 15
    }
}
