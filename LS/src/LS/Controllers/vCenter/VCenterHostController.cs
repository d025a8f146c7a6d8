/*
 * Forwards ESXi host lookups to the repository. VCenterController calls the guest, datastore and
 * network methods once per host, leaving full at false. The class also exposes raw DataTable
 * results for database-side network rows and for duplicate datastore and asset pairs.
 */
using LS.DAL;
using LS.Models.vCenter;
using System.Collections.Generic;
using System.Data;

namespace LS.Controllers.vCenter
{
    public class VCenterHostController
    {
        private readonly VmwareRepository _vmwareRepository;
        public VCenterHostController(VmwareRepository vmwareRepository)
        {
            _vmwareRepository = vmwareRepository ?? throw new System.ArgumentException("vmwareRepository");
        }

        public Esxi GetHostByAssetId(int assetId)
        {
            return _vmwareRepository.GetHostByAssetId(assetId);
        }

        public List<VirtualMachine> GetGuestsByHostId(int hostId, bool full = false)
        {
            return _vmwareRepository.GetGuestsByHostId(hostId, full);
        }

        public List<Datastore> GetDatastoresByHostId(int hostId, bool full = false)
        {
            return _vmwareRepository.GetDatastoresByHostId(hostId, full);
        }

        public List<VmwareNetwork> GetNetworksByHostId(int hostId, bool full = false)
        {
            return _vmwareRepository.GetNetworksByHostId(hostId, full);
        }

        public VmwareProductInfo GetProductInfoByHostId(int hostId)
        {
            return _vmwareRepository.GetProductInfoByHostId(hostId);
        }

        /// <summary>
        /// Internal, so only this assembly can read the raw network table.
        /// </summary>
        internal DataTable GetDbNetworksByHostId(int hostId)
        {
            return _vmwareRepository.GetDbNetworksByHostId(hostId);
        }

        public DataTable GetDuplicateDataStoreIdAssetIdCombination()
        {
            return _vmwareRepository.GetDuplicateDataStoreIdAssetIdCombination();
        }
    }
}
