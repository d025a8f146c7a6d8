/*
 * Detaches Azure network interfaces by clearing their virtual machine and network security group
 * links. Rows are picked either by VM id or by resource group id. Each method loads the matching
 * rows as tracked entities, changes them in memory and calls SaveChanges once.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Azure;

namespace PrineMex.DL.Repositories.Azure
{
    public class AzureNetworkInterfaceRepository : RepositoryBase<NetworkInterface>, IAzureNetworkInterfaceRepository
    {
        public AzureNetworkInterfaceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public void UnlinkVirtualMachineInterfaces(IEnumerable<int> vmIds, IDbContext context)
        {
            using var manager = new ContextManager(DbContextFactory, context);
            // The null check keeps .Value off interfaces that already have no VM.
            var path = GetDbSet(manager.Context).Where(e => e.AzureVirtualMachineId != null && vmIds.Contains(e.AzureVirtualMachineId.Value));

            foreach (var item in path)
            {
                item.AzureVirtualMachineId = null;
                item.NetworkSecurityGroupId = null;
            }

            manager.Context.SaveChanges();
        }

        public void UnlinkResourceGroupInterfaces(IEnumerable<int> rgIds, IDbContext context)
        {
            using var manager = new ContextManager(DbContextFactory, context);
            // The resource group link itself is kept; only the VM and security group links are
            // cleared.
            var path = GetDbSet(manager.Context).Where(e => rgIds.Contains(e.ResourceGroupId));

            foreach (var item in path)
            {
                item.AzureVirtualMachineId = null;
                item.NetworkSecurityGroupId = null;
            }

            manager.Context.SaveChanges();
        }
    }
}
