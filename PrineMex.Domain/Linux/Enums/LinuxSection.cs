namespace PrineMex.Domain.Linux.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum LinuxSection
    {
        PhysicalHardDisk = 0,
        PciCards = 1,
        PhysicalProcessors = 2,
        Processors = 3,
        Software = 4,
        BaseBoard = 5,
        Volumes = 6,
        VolumeGroups = 7,
        FileInfos = 8,
        ls_MemoryDevice = 9,
        ls_MemoryModule = 10,
        ls_NetworkDetection = 11,
        ls_OpticalDrive = 12,
        LinuxUserListAndDirectory = 13,
        LinuxGroupListAndDirectory = 14,
        UserLogons = 15,
        UserGroupMemberships = 16,
        SoundCard = 17,
        System = 18,
        Bios = 19,
        Enclosure = 20,
        GraphicsCard = 21,
        HardDisk = 22,
        MemoryController = 23
    }
}
