using LS.DAL;
using LS.Models.vCenter;
using System.Collections.Generic;

namespace LS.Controllers.vCenter
{
    /// <summary>
    /// Forwards host cluster lookups to the repository. VCenterController uses
    /// GetHostsByHostClusterId to fill each cluster's hosts when hosts are shown.
    /// </summary>
    public class VCenterHostClusterController
    {
        private readonly VmwareRepository _vmwareRepository;
        public VCenterHostClusterController(VmwareRepository vmwareRepository)
        {
            _vmwareRepository = vmwareRepository ?? throw new System.ArgumentException("vmwareRepository");
        }

        public EsxiCluster GetClusterByClusterId(int clusterId)
        {
            return _vmwareRepository.GetClusterByClusterId(clusterId);
        }

        public List<Esxi> GetHostsByHostClusterId(int clusterId)
        {
            return _vmwareRepository.GetHostsByHostClusterId(clusterId);
        }


    }
}
