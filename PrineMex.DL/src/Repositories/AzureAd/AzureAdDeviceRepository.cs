/*
 * Builds a lookup from each device's Azure id to its asset for one container, with the asset's
 * custom data and operating systems loaded in the same read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.AzureAd;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.AzureAd
{
    [CLSCompliant(false)]
    public class AzureAdDeviceRepository : RepositoryBase<AzureAdDevice>, IAzureAdDeviceRepository
    {
        public AzureAdDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public Dictionary<Guid, Asset> GetAzureIdToAssetDictForTenant(int? containerId, IDbContext dbContext)
        {
            // A null container id yields an empty dictionary without opening a context, so the
            // result of the tenant-to-container lookup can be passed in directly.
            if (containerId == null)
            {
                return new Dictionary<Guid, Asset>();
            }

            using var contextManager = new ContextManager(DbContextFactory, dbContext);
            // Filters on the container of the device's linked object, not on a column of the
            // device itself; the loaded entities are untracked.
            var allDevices = GetDbSet(contextManager.Context).AsNoTracking()
                .Include(p => p.AzureAdObject)
                .Include(p => p.Asset)
                    .ThenInclude(a => a.AssetCustom)
                .Include(p => p.Asset)
                    .ThenInclude(a => a.Operatingsystems).Where(p => p.AzureAdObject.AzureAdContainerId == containerId).ToList();
            // ToDictionary throws if two devices in the container share an AzureId, so each cloud
            // id must map to one device.
            return allDevices.ToDictionary(p => p.AzureId, p => p.Asset);
        }
    }
}
