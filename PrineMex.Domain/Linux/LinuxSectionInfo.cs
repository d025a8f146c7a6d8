using PrineMex.Domain.Linux.Enums;

namespace PrineMex.Domain.Linux
{
    /// <summary>
    /// Whether one section of a Linux scan completed; sections that did not are left untouched in
    /// the database.
    /// </summary>
    public class LinuxSectionInfo
    {
        public LinuxSection Section { get; set; }
        public LinuxSection LinuxSection => Section;
        public bool SectionScanned { get; set; }
        public bool IsPhysicalHardDisksScanned => Section == LinuxSection.PhysicalHardDisk && SectionScanned;
    }
}
