/*
 * Manages Citrix host rows, with removal of a host together with its guests and storages, and
 * lookups by MAC address and by asset id. Remove works through a context manager built from the
 * caller's context, while the lookups pass the context straight to the base helpers.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Citrix;

/// <summary>
/// Repository for Citrix host data.
/// </summary>
public class CitrixHostRepository : RepositoryBase<CitrixHost>, ICitrixHostRepository
{
    /// <summary>
    /// Constructor
    /// </summary>
    public CitrixHostRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public void Remove(int hostId, IDbContext context)
    {
        using IContextManager contextManager = new ContextManager(DbContextFactory, context);
        // Guests and Storages are eagerly loaded so their rows can be deleted explicitly before
        // the host.
        CitrixHost host = GetDbSet(contextManager.Context)
            .Include(ch => ch.Guests)
            .Include(ch => ch.Storages)
            .FirstOrDefault(ch => ch.HostId == hostId);

        if (host is null)
        {
            // An unknown host id is a silent no-op.
            return;
        }

        // Deleting walks a copy of the collection, so changes to the navigation during the loop
        // cannot break the enumeration.
        foreach (CitrixGuest guest in host.Guests.ToArray())
        {
            contextManager.Context.Delete(guest);
        }

        foreach (CitrixStorage storage in host.Storages.ToArray())
        {
            contextManager.Context.Delete(storage);
        }

        // The host is removed on the same context where its guests and storages were marked for
        // deletion.
        RemoveAndSave(host, contextManager.Context);
        contextManager.SaveChanges();
    }

    /// <inheritdoc />
    public IList<CitrixHost> GetHostsByMacAddress(string macAddress, IDbContext context = null)
    {
        // A host matches when any of its physical interfaces has exactly this MAC string.
        return FindBy(ch => ch.PhysicalInterfaces.Any(pi => pi.Mac == macAddress), context);
    }

    /// <summary>
    /// Get the first CitrixHost linked to an asset
    /// </summary>
    public CitrixHost GetByAssetId(int assetId, IDbContext context)
    {
        // No Include is used here, so Guests, Storages and interfaces of the returned host are not
        // eagerly loaded.
        return GetDbSet(context).FirstOrDefault(ch => ch.AssetId == assetId);
    }
}
