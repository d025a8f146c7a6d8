using PrineMex.Domain.Intune;

namespace PrineMex.BL.Intune
{
    public partial class IntuneV2Manager
    {
        /// <summary>
        /// An imported scan's container (a scan file of another scanning server) is saved as a scan's is, as a
        /// target that doesn't include all records would save it; the import's two flags (passed to every
        /// scanner) change nothing in the Intune save.
        /// </summary>
        public void HandleScanResult(IntuneContainer intuneContainer, bool scanFromTimeConstraint, bool scanRequestedByUser)
        {
            LogTrace($"Importing Intune container of tenant {intuneContainer.TenantId}.");
            SaveIntuneContainerAndItsDevices(intuneContainer, GetExistingIntuneDeviceIds(false), false);
        }
    }
}
