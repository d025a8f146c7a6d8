/*
 * Declares lookup, listing, removal and add-or-update operations for Windows clusters, each run
 * against a database context the caller supplies.
 */
using System.Collections.Generic;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL.Softwares;

namespace PrineMex.IBL.WindowsCluster
{
    public interface IWindowsClusterManager
    {
        /// <summary>
        /// Looks up a cluster by its fully qualified domain name.
        /// </summary>
        Service.Domain.WindowsCluster.WindowsCluster GetWindowsClusterByFqdn(string fqdn, EF.Toolkit.IDbContext context);

        List<Service.Domain.WindowsCluster.WindowsCluster> GetAll(EF.Toolkit.IDbContext context);

        /// <summary>
        /// Takes the cluster entity itself rather than an id, so a caller needs the entity in hand
        /// first, for example from GetWindowsClusterByFqdn or GetAll.
        /// </summary>
        void Remove(Service.Domain.WindowsCluster.WindowsCluster windowsCluster, EF.Toolkit.IDbContext context);

        void RemoveAndSave(Service.Domain.WindowsCluster.WindowsCluster windowsCluster, EF.Toolkit.IDbContext context);

        /// <summary>
        /// Adds or updates a cluster and saves it
        /// </summary>
        void AddOrUpdateAndSave(Service.Domain.WindowsCluster.WindowsCluster windowsCluster, EF.Toolkit.IDbContext context);
    }
}
