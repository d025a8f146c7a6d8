/*
 * Reads the cloud linking token from whatever migration row FirstOrDefault yields, so any other
 * rows are not consulted.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;

namespace PrineMex.DL.Repositories.Lec
{
    public class NetworkDiscoveryMigrationRepository : RepositoryBase<NetworkDiscoveryMigration>, INetworkDiscoveryMigrationRepository
    {
        public NetworkDiscoveryMigrationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        { }

        /// <summary>
        /// Returns only the token string, not the migration entity.
        /// </summary>
        public string GetNetworkDiscoveryMigration(IDbContext context)
        {
            var networkDiscoveryMigration = FirstOrDefault(context);
            // A table with no rows returns null.
            return networkDiscoveryMigration?.CloudLinkingToken;
        }
    }
}
