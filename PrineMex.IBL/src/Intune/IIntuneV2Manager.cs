using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Intune;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.IBL.Intune
{
    /// <summary>
    /// Handles business logic concerned with Intune V2 Container scanning
    /// </summary>
    public interface IIntuneV2Manager
    {
        /// <summary>
        /// Handles situation specific business logic to correctly scan and save Intune tenants
        /// as 'containers'. A container is one tenant + device combined (Intune V2 APIs allow
        /// us to collect Intune tenant information that is immediately related to its devices, so
        /// we can save these as separate instances, making for a simpler and more performant model).
        /// Each Intune tenant will link to one Office365 tenant such that we have an idea of who works
        /// in Intune and who doesn't. An Intune tenant with 0 devices means there is no Intune license
        /// available so we can use that for licencing statistics as well.
        /// </summary>
        /// <param name="credentials">Credentials to authenticate OAuth flow with.</param>
        /// <param name="target">The scanning target responsible for the tenant.</param>
        void ScanAndSaveIntuneTenants(List<SystemCredential> credentials, IntuneV2ScanningTarget target);

        /// <summary>
        /// Requests a rescan of a single asset.
        /// </summary>
        void RescanAsset(int assetId);

        /// <summary>
        /// existingIntuneIds holds device ids already stored. Callers fill it with
        /// GetExistingIntuneDeviceIds using the same alwaysIncludeAllRecords value.
        /// </summary>
        void SaveIntuneContainerAndItsDevices(IntuneContainer intuneContainer, HashSet<string> existingIntuneIds,
            bool alwaysIncludeAllRecords);

        /// <summary>
        /// The set is built to pass straight into SaveIntuneContainerAndItsDevices.
        /// </summary>
        HashSet<string> GetExistingIntuneDeviceIds(bool alwaysIncludeAllRecords);

        /// <summary>
        /// Saves an imported scan's container (a scan file) as a scan's is saved.
        /// </summary>
        void HandleScanResult(IntuneContainer intuneContainer, bool scanFromTimeConstraint, bool scanRequestedByUser);
    }
}
