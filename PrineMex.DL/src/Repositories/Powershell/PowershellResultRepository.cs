/*
 * Loads stored PowerShell results for one asset, each with its column definition attached, through
 * the caller's context wrapped in a ContextManager.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Powershell;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellResultRepository : RepositoryBase<PowershellResult>, IPowershellResultRepository
    {
        public PowershellResultRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<PowershellResult> GetPowershellResultsByAssetId(int assetid, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            // AsSingleQuery joins the column definition into the same statement; an asset without
            // results gives an empty list.
            return GetDbSet(contextManager.Context).AsSingleQuery().Include(x => x.PowershellColumnDefinition).Where(x => x.AssetId == assetid).ToList();
        }
    }
}
