/*
 * Forwards data-center lookups to the repository without changing them. VCenterController uses it
 * for a data center's host clusters, hosts and datastores. The two optional flags default to
 * false, and that default is what the widget tree depends on.
 */
using LS.DAL;
using LS.Models.vCenter;
using System.Collections.Generic;

namespace LS.Controllers.vCenter
{
    public class VCenterDataCenterController
    {
        private readonly VmwareRepository _vmwareRepository;

        public VCenterDataCenterController(VmwareRepository vmwareRepository)
        {
            // A null repository fails with ArgumentException rather than being stored.
            _vmwareRepository = vmwareRepository ?? throw new System.ArgumentException("vmwareRepository");
        }

        public DataCenter GetDataCenterByDataCenterId(int dataCenterId)
        {
            return _vmwareRepository.GetDataCenterByDataCenterId(dataCenterId);
        }

        public List<Esxi> GetHostsByDataCenterId(int dataCenterId, bool includeClusterHosts = false)
        {
            return _vmwareRepository.GetHostsByDataCenterId(dataCenterId, includeClusterHosts);
        }

        public List<Datastore> GetDatastoresByDataCenterId(int dataCenterId, bool includeClusterStores = false)
        {
            return _vmwareRepository.GetDatastoresByDataCenterId(dataCenterId, includeClusterStores);
        }

        public List<EsxiCluster> GetHostClustersByDataCenterId(int dataCenterId)
        {
            return _vmwareRepository.GetHostClustersByDataCenterId(dataCenterId);
        }
    }
}
