/*
 * Repository contract for Azure resource groups. Lookups go by database id, asset id or Azure id
 * string, for one item or a batch, and most of them take a FetchType.
 */
using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;

namespace PrineMex.IDL.Azure
{
    public interface IResourceGroupRepository : IRepositoryBase<ResourceGroup>
    {
        ResourceGroup FindById(int id, FetchType fetchType, IDbContext context);

        ResourceGroup FindByAssetId(int id, IDbContext context);

        ResourceGroup FindByAzureId(string id, FetchType fetchType, IDbContext context);

        /// <summary>
        /// The return type is IHasResourceGroup, so the item found for an asset id need not be a
        /// ResourceGroup itself.
        /// </summary>
        IHasResourceGroup FindSubItemByAssetId(int id, IDbContext context);

        ICollection<ResourceGroup> GetAll(FetchType fetchType, IDbContext context);

        ICollection<ResourceGroup> FindByIds(ICollection<int> ids, FetchType fetchType, IDbContext context);
        
        ICollection<ResourceGroup> FindByAzureIds(ICollection<string> ids, FetchType fetchType, IDbContext context);
        
        ICollection<int> FindAssetIdsByAzureIds(ICollection<int> azureIds, FetchType fetchType, IDbContext context);

        /// <summary>
        /// Both BulkDelete overloads take no IDbContext, unlike every other member here.
        /// </summary>
        void BulkDelete(IEnumerable<int> ids);

        void BulkDelete(IEnumerable<ResourceGroup> resourceGroups);
    }
}
