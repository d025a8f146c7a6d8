/*
 * Data access for DataCenter entities on the shared repository base, plus one helper that copies
 * each datacenter's Id onto its hosts and datastores.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.vCenter;

namespace PrineMex.DL.Repositories.vCenter
{
    public class DatacenterRepository : RepositoryBase<DataCenter>, 
        IDatacenterRepository
    {
        public DatacenterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Works in place and returns the same VCenter instance. It walks every datacenter and
        /// writes its Id onto each datastore in its datastore clusters and each host in its host
        /// clusters. An Id of 0 would be copied as 0.
        /// </summary>
        public Domain.vCenter.VCenter UpdateDatacenterIds(Domain.vCenter.VCenter vCenter)
        {
            foreach (var dc in vCenter.Datacenters)
            {
                foreach (var dsc in dc.DatastoreClusters)
                    foreach (var ds in dsc.Datastores)
                        ds.DatacenterId = dc.Id;
                foreach (var esxiCluster in dc.HostClusters)
                    foreach (var host in esxiCluster.Hosts)
                        host.DatacenterId = dc.Id;
            }

            return vCenter;
        }
    }
}
