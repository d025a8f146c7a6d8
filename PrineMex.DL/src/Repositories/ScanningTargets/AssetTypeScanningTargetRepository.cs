/*
 * Loads the asset-type scanning targets assigned to one server name, with each target's scanning
 * server eagerly loaded, using a context obtained through the repository base.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AssetTypeScanningTargetRepository : RepositoryBase<AssetTypeScanningTarget>, IAssetTypeScanningTargetRepository
    {
        public AssetTypeScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        public List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            // ToList runs the query inside the using block, so rows are read before the context
            // manager is disposed; an unknown server name yields an empty list, not null.
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(target => target.ScanningServer)
                    .Where(target => target.ServerName == serverName)
                    .ToList();
            }
        }
    }
}
