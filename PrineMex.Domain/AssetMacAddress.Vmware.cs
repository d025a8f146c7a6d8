using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain
{
    /// <summary>
    /// The members the VMware guest save uses on a MAC address: the row's id and scanner under the names that save
    /// gives them, whether VMware found it (the VMware bit of the row's scan type bitmask) and the in-memory states
    /// of a scanned address (not stored).
    /// </summary>
    public partial class AssetMacAddress
    {
        [NotMapped]
        public long Id { get => MacID; set => MacID = value; }

        /// <summary>The scan types that found the address last (FoundByLastScanTypeBitmask).</summary>
        [NotMapped]
        public ScannedBy Scannedby { get => FoundByLastScanTypeBitmask; set => FoundByLastScanTypeBitmask = value; }

        [NotMapped]
        public bool Foundbyvmware
        {
            get => (FoundByLastScanTypeBitmask & ScannedBy.Vmware) == ScannedBy.Vmware;
            set => FoundByLastScanTypeBitmask = value ? FoundByLastScanTypeBitmask | ScannedBy.Vmware : FoundByLastScanTypeBitmask & ~ScannedBy.Vmware;
        }

        /// <summary>Set on an address VMware no longer reports for its guest: the save deletes it.</summary>
        [NotMapped]
        public bool RemovedByVmware { get; set; }

        /// <summary>Whether a scanned address is in use (Active) or was dropped (Removed); None until a scan tells.</summary>
        [NotMapped]
        public MacAssignedStatus Macstatus { get; set; }
    }
}
