/*
 * Deletes a virtual machine together with its snapshots, network devices and linked asset, and
 * moves a machine from one asset id to another. Both public methods work through the caller's
 * context wrapped in a ContextManager. Removal first loads the machine with its related
 * collections, so the delete helper can walk them. An unknown id changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Vmware;
using log4net;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Vmware;

public class VmwareGuestRepository : RepositoryBase<VirtualMachine>, IVmwareGuestRepository
{
    public VmwareGuestRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    public void RemoveVirtualMachine(int vmId, IDbContext context)
    {
        using (ContextManager managedContext = new ContextManager(DbContextFactory, context))
        {
            // The Includes in GetVirtualMachine load Asset, Snapshots and NetworkDevices here, so
            // RemoveVmSnapshotAssets finds them filled rather than empty.
            VirtualMachine? virtualMachine = GetVirtualMachine(vmId, managedContext.Context).FirstOrDefault();
            if (virtualMachine == null)
            {
                return;
            }

            RemoveVmSnapshotAssets(virtualMachine, managedContext.Context);
            managedContext.SaveChanges();
        }
    }

    private static void RemoveVmSnapshotAssets(VirtualMachine vm, IDbContext context)
    {
        List<object> list = new List<object>();
        foreach (Snapshot snapshot in vm.Snapshots)
        {
            list.Add(snapshot);
        }

        foreach (VmwareGuestNetwork networkDevice in vm.NetworkDevices)
        {
            list.Add(networkDevice);
        }

        // Dependents are queued before the machine itself, so snapshots, network devices and the
        // asset are deleted first. A missing Asset adds null, which the check in the loop below
        // skips.
        list.Add(vm.Asset);
        list.Add(vm);
        foreach (object item in list)
        {
            if (item != null)
            {
                context.Delete(item);
            }
        }

        context.SaveChanges();
    }

    private IQueryable<VirtualMachine> GetVirtualMachine(int id, IDbContext context)
    {
        return base.GetDbSet(context).Where((VirtualMachine f) => f.Id == id)
            .Include((VirtualMachine f) => f.Asset)
            .Include((VirtualMachine f) => f.Snapshots)
            .Include((VirtualMachine f) => f.NetworkDevices);
    }

    public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
    {
        using ContextManager managedContext = new ContextManager(DbContextFactory, context);
        VirtualMachine? virtualMachine = base.GetDbSet(managedContext.Context)
            .FirstOrDefault((VirtualMachine f) => f.AssetId == oldGuestAssetId);
        if (virtualMachine != null)
        {
            virtualMachine.AssetId = newGuestAssetId;
            UpdateAndSave(virtualMachine, managedContext.Context);
        }
    }
}
