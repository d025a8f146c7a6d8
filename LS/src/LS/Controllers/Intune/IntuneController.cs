/*
 * Reads the Intune device, its applications and its device-action results for an asset id, deletes
 * an asset's device and clears empty containers. The repository comes from the caller and is kept
 * for the controller's lifetime. Each method is a single call on it, with nothing added or cached
 * here.
 */
using System;
using System.Collections.Generic;
using log4net;
using LS.Models;
using LS.Models.Intune;

namespace LS.Controllers.Intune
{
    /// <summary>
    /// Forwards Intune device queries and cleanup to the injected repository.
    /// </summary>
    public class IntuneController
    {
        private readonly DAL.IntuneRepository _intuneRepository;

        public IntuneController(DAL.IntuneRepository intuneRepository)
        {
            // A null repository fails at construction, not on first use.
            _intuneRepository = intuneRepository ?? throw new ArgumentException("intuneRepository");
        }

        public IntuneDevice GetDeviceForAssetId(int assetId)
        {
            return _intuneRepository.GetIntuneDeviceForAssetId(assetId);
        }

        public List<IntuneApplication> GetApplicationsForDeviceByAssetId(int assetId)
        {
            return _intuneRepository.GetIntuneApplicationsForDeviceByAssetId(assetId);
        }

        public List<IntuneDeviceActionResult> GetDeviceActionResultsForDeviceByAssetId(int assetId)
        {
            return _intuneRepository.GetIntuneDeviceActionResultsForDeviceByAssetId(assetId);
        }

        public void DeleteIntuneDeviceForAsset(int assetId)
        {
            _intuneRepository.DeleteIntuneDeviceForAsset(assetId);
        }

        /// <summary>
        /// Takes no arguments; the repository defines which containers count as empty.
        /// </summary>
        public void CleanupEmptyContainers()
        {
            _intuneRepository.CleanupEmptyContainers();
        }
    }
}
