/*
 * Repository for asset-service states that only hands the context factory to RepositoryBase and
 * takes all of its data access from the base.
 */
namespace PrineMex.DL.Repositories.Services
{
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Services;
    using PrineMex.IDL.Services;

    public class AssetServiceStateRepository : RepositoryBase<AssetServiceState>, IAssetServiceStateRepository
    {
        public AssetServiceStateRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
