/*
 * Adds eager loading to Entity Framework Core queries over ResourceGroup, chosen by a FetchType
 * value. Shallow adds nothing, Metadata loads asset details for the group and its virtual
 * machines, Deep loads disk, network and security graphs, and SubCollections applies both. The
 * result is still an unexecuted IQueryable, so callers can add filters before or after it.
 */
using System;
using System.Linq;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Azure;

public static class ResourceGroupRepositoryExtensions
{
    public static IQueryable<ResourceGroup> Include(this IQueryable<ResourceGroup> query, FetchType fetchType)
    {
        switch (fetchType)
        {
            case FetchType.Shallow:
                return query;
            // Each ThenInclude continues from the most recent Include, so the Asset and
            // VirtualMachines paths are restarted for every collection beneath them; EF Core
            // merges the repeated navigations into one load.
            case FetchType.Metadata:
                return query
                    .Include(rg => rg.Asset)
                    .ThenInclude(a => a.AssetMacAddresses)
                    .Include(rg => rg.Asset)
                    .ThenInclude(a => a.AssetCustom)
                    .Include(rg => rg.Asset)
                    .ThenInclude(a => a.Operatingsystems)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.Asset)
                    .ThenInclude(a => a.AssetMacAddresses)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.Asset)
                    .ThenInclude(a => a.AssetCustom)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.Asset)
                    .ThenInclude(a => a.Operatingsystems);
            // Assets are not loaded here; a virtual machine's data disks reach their Disk entities
            // through DataDisks, apart from the group-level Disks collection.
            case FetchType.Deep:
                return query
                    .Include(rg => rg.NetworkSecurityGroups)
                    .ThenInclude(n => n.SecurityRules)
                    .Include(rg => rg.Disks)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.DataDisks)
                    .ThenInclude(d => d.Disk)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.Extensions)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.NetworkInterfaces)
                    .ThenInclude(n => n.IpConfigurations)
                    .Include(rg => rg.VirtualMachines)
                    .ThenInclude(v => v.NetworkInterfaces)
                    .ThenInclude(n => n.NetworkSecurityGroup)
                    .Include(rg => rg.Networks)
                    .ThenInclude(n => n.Subnets)
                    .ThenInclude(s => s.SubnetIpConfigurations);
            // Both recursive calls reach a case that returns without recursing, so this cannot
            // loop.
            case FetchType.SubCollections:
                // The Azure save's name: the sub-collections with their assets, i.e. both of the above.
                return query.Include(FetchType.Metadata).Include(FetchType.Deep);
            default:
                // Any value outside the handled members throws, rather than silently
                // returning an unexpanded query.
                throw new ArgumentOutOfRangeException(nameof(fetchType), fetchType, default);
        }
    }
}
