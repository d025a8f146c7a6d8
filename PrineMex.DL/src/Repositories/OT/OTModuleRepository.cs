/*
 * Fetches Module entities through a ContextManager that wraps the caller's context. GetByModuleId
 * loads one module with a deep graph of related data, while GetByAssetId returns the bare row.
 * Both return null when nothing matches.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.OT;
using PrineMex.IDL.OT;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.OT
{
    public class OTModuleRepository : RepositoryBase<Module>, IOTModuleRepository
    {
        public OTModuleRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        public Module GetByModuleId(Guid id, IDbContext context)
        {
            using (ContextManager contextCtxManager = new ContextManager(DbContextFactory, context))
            {
                // The ThenInclude chain loads two hops of the graph: the module's bus configs,
                // their modules, those modules' bus configs and their modules. Firmware history
                // and the asset with its AssetCustom are loaded as well.
                return GetDbSet(contextCtxManager.Context)
                    .Include(m => m.BusConfigs)
                    .ThenInclude(bc => bc.Modules)
                    .ThenInclude(bc => bc.BusConfigs)
                    .ThenInclude(bc => bc.Modules)
                    .Include(mm => mm.FirmwareHistory)
                    .Include(mm => mm.Asset)
                    .ThenInclude(ast => ast.AssetCustom)
                    .FirstOrDefault(m => m.Id == id);
            }
        }

        public Module GetByAssetId(int assetId, IDbContext context)
        {
            using (ContextManager contextCtxManager = new ContextManager(DbContextFactory, context))
            {
                // There is no Include here, so BusConfigs, Asset and the other navigations are not
                // loaded by this query.
                return GetDbSet(contextCtxManager.Context)
                    .FirstOrDefault(m => m.AssetId == assetId);
            }
        }
    }
}
