/*
 * Loads the PowerShell definitions for one asset type together with their column definitions,
 * using the caller's context through a ContextManager.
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
    public class PowershellDefinitionRepository : RepositoryBase<PowershellDefinition>, IPowershellDefinitionRepository
    {
        public PowershellDefinitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<PowershellDefinition> GetPowershellDefinitions(int assetTypeId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // One SQL statement fetches definitions and their columns; an asset type with none
            // yields an empty list.
            return GetDbSet(contextManager.Context).AsSingleQuery().Where(x => x.AssetTypeId == assetTypeId).Include(x => x.PowershellColumnDefinitions).ToList();
        }
    }
}
