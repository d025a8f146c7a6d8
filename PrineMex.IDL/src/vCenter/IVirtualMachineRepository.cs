using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.vCenter
{
    /// <summary>
    /// Interface representing the VirtualMachine repository.
    /// </summary>
    public interface IVirtualMachineRepository : IRepositoryBase<VirtualMachine>, ILsGenericRepository<VirtualMachine>
    {
        #region Methods

        /// <summary>        
        /// Remove VirtualMachine.
        /// </summary>
        /// <param name="vmId">the id of the VirtualMachine to remove</param>
        /// <param name="context">the database context</param>
        void RemoveVirtualMachine(int vmId, IDbContext context);

        /// <summary>
        /// Get all virtual machine assets of the esxi.
        /// </summary>
        /// <param name="esxiId">the id of the esxi to look for</param>
        /// <param name="scannedVms">the scanned Vms</param>
        /// <param name="context">the database context</param>
        /// <returns>list of asset domain objects</returns>
        List<Asset> GetVmAssetsByEsxiIdAndVmUniques(int esxiId, List<VirtualMachine> scannedVms, IDbContext context);

        #endregion
    }
}
