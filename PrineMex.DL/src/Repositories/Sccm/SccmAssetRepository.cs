/*
 * Reads SCCM asset records through Entity Framework Core, wrapping each query in a ContextManager
 * built from the factory and the caller's context. FindByAssetId loads one tracked asset with its
 * site, server, adapters, software and linked Asset graph. GetAssetsByServer and
 * GetPossibleSccmServers return untracked lists. FillSccmAssetChildren fills in the child
 * collections and linked Asset of an asset loaded without them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Sccm;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Sccm
{
    public class SccmAssetRepository : RepositoryBase<SccmAsset>, ISccmAssetRepository
    {
        public SccmAssetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Matches on the linked AssetId rather than the row's own Id, and returns null when
        /// nothing matches; without AsNoTracking the returned graph stays tracked by the context.
        /// </summary>
        public SccmAsset FindByAssetId(int id, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .Include(x => x.SccmSite)
                    .Include(x => x.SccmSite.SccmServer)
                    .Include(x => x.SccmNetworkAdapters)
                    .Include(x => x.SccmSoftwares)
                    .Include(x => x.Asset)
                    .Include(x => x.Asset.AssetCustom)
                    .Include(x => x.Asset.AssetMacAddresses)
                    .Include(x => x.Asset.Operatingsystems)
                    .FirstOrDefault(x => x.AssetId == id);
            }
        }

        public List<SccmAsset> GetAssetsByServer(int sccmServerId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(x => x.SccmSite.SccmServerId == sccmServerId)
                    .ToList();
            }
        }

        public void FillSccmAssetChildren(SccmAsset sccmAsset, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // AddRange enumerates the query at once, while the context is still open, and
                // appends to whatever the collections already hold, so they must be non-null.
                sccmAsset.SccmNetworkAdapters.AddRange(contextManager.Context.Set<SccmNetworkAdapter>().AsNoTracking().Where(x => x.SccmAssetId == sccmAsset.Id));
                sccmAsset.SccmSoftwares.AddRange(contextManager.Context.Set<SccmSoftware>().AsNoTracking().Where(x => x.SccmAssetId == sccmAsset.Id));
                
                // Without an AssetId the Asset property is left unchanged.
                if(sccmAsset.AssetId.HasValue)
                {
                    sccmAsset.Asset = contextManager.Context.Set<Asset>().AsNoTracking().Include(x => x.AssetCustom)
                        .Include(x => x.AssetMacAddresses)
                        .Include(x => x.Operatingsystems)
                        .FirstOrDefault(x => x.Id == sccmAsset.AssetId.Value);
                }
            }
        }

        public List<SccmAsset> GetPossibleSccmServers(string serverName, string serverDomain, List<int> siteIds, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // IndexOf(...) == 0 is a prefix test, so a serverDomain of "ab" matches a
                // FullDomainName of "abc"; a null FullDomainName is compared as an empty string,
                // and only assets linked to an Asset qualify.
                return GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(x => x.AssetId.HasValue && string.Equals(x.Name, serverName) && (x.FullDomainName ?? string.Empty).IndexOf(serverDomain) == 0 && siteIds.Contains(x.SccmSiteId))
                    .Distinct()
                    .ToList();
            }
        }
    }
}
