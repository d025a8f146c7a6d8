/*
 * Repository contract for Azure NetworkInterface entities that unlinks interfaces from a set of
 * virtual machine ids or a set of resource group ids, both through the caller's IDbContext.
 */
using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Azure
{
    public interface IAzureNetworkInterfaceRepository : IRepositoryBase<NetworkInterface>
    {
        void UnlinkVirtualMachineInterfaces(IEnumerable<int> vmIds, IDbContext context);

        void UnlinkResourceGroupInterfaces(IEnumerable<int> rgIds, IDbContext context);
    }
}
