using LS.DAL;
using LS.Models.vCenter;
using System.Collections.Generic;

namespace LS.Controllers.vCenter
{
    /// <summary>
    /// Forwards guest machine lookups by asset id or guest id to the shared repository, which does
    /// all the querying. A null repository is rejected when the object is built.
    /// </summary>
    public class VCenterGuestController
    {
        private readonly VmwareRepository _vmwareRepository;

        public VCenterGuestController(VmwareRepository vmwareRepository)
        {
            _vmwareRepository = vmwareRepository ?? throw new System.ArgumentException("vmwareRepository");
        }

        public VirtualMachine GetGuestByAssetId(int assetId)
        {
            return _vmwareRepository.GetGuestByAssetId(assetId);
        }

        /// <summary>
        /// The method name is kept exactly as the repository spells it.
        /// </summary>
        public List<Snapshot> GetSnaphostsByGuestId(int guestId)
        {
            return _vmwareRepository.GetSnaphostsByGuestId(guestId);
        }

        public List<VmwareGuestNetwork> GetNetworksByGuestId(int guestId)
        {
            return _vmwareRepository.GetNetworksByGuestId(guestId);
        }
    }
}
