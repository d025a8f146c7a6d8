/*
 * Reads and deletes Azure resource group records. Each read wraps the caller's context and the
 * factory in a ContextManager, filters the ResourceGroup set, applies the eager loading chosen by
 * FetchType, and materializes the result before the manager is disposed. Empty id collections and
 * blank Azure ids return an empty list or null without querying. Deletion bypasses EF: ids are
 * chunked and each chunk runs raw SQL statements in a fixed order on a single connection.
 */
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Azure;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Azure
{
    public class ResourceGroupRepository(IDbContextFactory dbContextFactory) : RepositoryBase<ResourceGroup>(dbContextFactory), IResourceGroupRepository
    {
        public ResourceGroup? FindById(int id, FetchType fetchType, IDbContext context)
        {
            // The query is run by FirstOrDefault inside this scope, before the manager is disposed
            // at the end of the method.
            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(x => x.Id == id)
                .Include(fetchType)
                .FirstOrDefault();
        }

        public ResourceGroup? FindByAssetId(int id, IDbContext context)
        {
            return FirstOrDefault(x => x.AssetId == id, context);
        }

        /// <summary>
        /// Despite the interface return type, only the AzureVirtualMachine set is searched; null
        /// comes back when no machine has this asset id.
        /// </summary>
        public IHasResourceGroup? FindSubItemByAssetId(int id, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return contextManager.Context.Set<AzureVirtualMachine>()
                .FirstOrDefault(x => x.AssetId == id);
        }

        public ICollection<ResourceGroup> FindByIds(ICollection<int> ids, FetchType fetchType, IDbContext context)
        {
            // An empty id collection short-circuits to an empty list without opening a context.
            if (ids.IsNullOrEmpty())
            {
                return new List<ResourceGroup>(0);
            }

            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(x => ids.Contains(x.Id))
                .Include(fetchType)
                .ToList();
        }

        public ICollection<int> FindAssetIdsByAzureIds(ICollection<int> azureIds, FetchType fetchType, IDbContext context)
        {
            if (azureIds.IsNullOrEmpty())
            {
                return new List<int>(0);
            }

            using var contextManager = new ContextManager(DbContextFactory, context);

            // azureIds is matched against the integer Id, not the string AzureId, and each
            // matching row is projected to its AssetId.
            return GetDbSet(contextManager.Context)
                .Where(x => azureIds.Contains(x.Id))
                .Include(fetchType)
                .Select(x => x.AssetId)
                .ToList();
        }

        public ResourceGroup? FindByAzureId(string id, FetchType fetchType, IDbContext context)
        {
            // Null, empty or whitespace-only ids return null without opening a context.
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(x => x.AzureId == id)
                .Include(fetchType)
                .FirstOrDefault();
        }

        public ICollection<ResourceGroup> FindByAzureIds(ICollection<string> ids, FetchType fetchType, IDbContext context)
        {
            if (ids.IsNullOrEmpty())
            {
                return new List<ResourceGroup>(0);
            }

            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(x => ids.Contains(x.AzureId))
                .Include(fetchType)
                .ToList();
        }

        public ICollection<ResourceGroup> GetAll(FetchType fetchType, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context).Include(fetchType).ToList();
        }

        public void BulkDelete(IEnumerable<ResourceGroup> resourceGroups)
        {
            // ids is a lazy projection, so Any and Chunk each enumerate resourceGroups again.
            var ids = resourceGroups.Select(rg => rg.Id);

            if (ids.Any())
            {
                // Utils.Chunk is called with size 50, and each chunk goes to the int overload as
                // one separate set of deletes.
                foreach (var idsChunk in Utils.Chunk(ids, 50))
                    BulkDelete(idsChunk);
            }
        }

        /// <summary>
        /// Statements run from the most dependent rows upward: software version links, software
        /// items, disks, virtual machines, then the groups themselves. Each row is removed before
        /// the rows it joins to.
        /// </summary>
        public void BulkDelete(IEnumerable<int> ids)
        {
            using var dbConnection = DB.Instance.NewDbConnection();
            DB.Instance.OpenConn(dbConnection);
            
            // The ids are joined with commas straight into the IN list. For ids 3 and 7 the clause
            // reads IN (3,7).
            DB.Instance.ExecuteNonQuery(dbConnection, $@"
                DELETE sisv
                FROM Software_Items_Software_Versions AS sisv
                INNER JOIN Software_Items AS si ON sisv.SoftwareItemId = si.Id
                INNER JOIN AzureVirtualMachines AS v ON si.AssetId = v.AssetId
                WHERE v.ResourceGroupId IN ({string.Join(",", ids)})
            ");
            
            DB.Instance.ExecuteNonQuery(dbConnection, $@"
                DELETE s FROM Software_Items AS s
                INNER JOIN AzureVirtualMachines AS v ON s.AssetId = v.AssetId
                WHERE v.ResourceGroupId IN ({string.Join(",", ids)})
            ");

            DB.Instance.ExecuteNonQuery(dbConnection, $@"
                DELETE d FROM AzureDisks AS d
                INNER JOIN AzureVirtualMachines AS v ON d.VirtualMachineId = v.Id
                WHERE v.ResourceGroupId IN ({string.Join(",", ids)})
            ");

            DB.Instance.ExecuteNonQuery(dbConnection, $@"
                DELETE FROM AzureVirtualMachines
	                WHERE ResourceGroupId IN ({string.Join(",", ids)})
            ");

            DB.Instance.ExecuteNonQuery(dbConnection, $@"
                DELETE FROM ResourceGroups
	                WHERE Id IN ({string.Join(",", ids)})
            ");
            
            // The connection is closed explicitly here and is also disposed by its using
            // declaration when the method returns.
            DB.Instance.CloseConn(dbConnection);
        }
    }
}
