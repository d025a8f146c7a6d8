using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Linux
{
    /// <summary>
    /// What a PCI card and a graphics card (a PCI card too) share: the Linux scan's save merges both with one mapper.
    /// </summary>
    public interface ILinuxPciCard
    {
        int AssetId { get; set; }
        string Name { get; set; }
        string Manufacturer { get; set; }
        string Type { get; set; }
        string DeviceId { get; set; }
        string SubsystemName { get; set; }
        string SubsystemManufacturer { get; set; }
        DateTime LastChanged { get; set; }
    }

    public partial class LinuxPciCard : ILinuxPciCard
    {
        /// <summary>The same card: its device id (vendor:device) and name.</summary>
        public bool EqualsAlias(LinuxPciCard other) =>
            other != null && string.Equals(DeviceId, other.DeviceId, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);

        /// <summary>Every scanned value alike (the asset, key and change time aside).</summary>
        public bool EqualsExceptLastChanged(LinuxPciCard other) => EqualsAlias(other);
    }

    public partial class LinuxGraphicsCard : ILinuxPciCard
    {
        /// <summary>The card's PCI slot, as the scan tells it (lspci's Slot): stored cards are matched by it.</summary>
        public string PciSlot { get; set; }
    }

    public partial class LinuxProcessor
    {
        /// <summary>The same processor: its socket and id.</summary>
        public bool EqualsAlias(LinuxProcessor other) =>
            other != null && string.Equals(Socket, other.Socket, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(ID, other.ID, StringComparison.OrdinalIgnoreCase);

        public bool EqualsExceptLastChanged(LinuxProcessor other) => EqualsAlias(other);
    }

    public partial class LinuxFileInfo
    {
        /// <summary>A scanned file is known by its path.</summary>
        [NotMapped]
        public string Name => FilePath;
    }

    public partial class LinuxUser
    {
        /// <summary>The user's primary group (its group id).</summary>
        [NotMapped]
        public int? PrimaryGroup => GroupId;
    }

    public partial class LinuxSystem
    {
        /// <summary>The memory the scan read (e.g. "16384000 kB"); stored on the asset, not in this row.</summary>
        [NotMapped]
        public string TotalMemory { get; set; }
    }

    /// <summary>How long one wait-time item of a Linux scan took: the scan's save writes it to tsysLastscan.</summary>
    public class LinuxLastScanInfo
    {
        public WaitTimeType WaitTimeType { get; set; }
        public decimal ScanTimeTotal { get; set; }
    }
}
