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
        /// Returns the linking token from the first migration row, whichever row the store yields
        /// first.
        /// </summary>
        public string GetNetworkDiscoveryMigration(IDbContext context)
        {
            var networkDiscoveryMigration = FirstOrDefault(context);
            // No null check here, so a table with no rows throws instead of returning null.
            return networkDiscoveryMigration.CloudLinkingToken;
        }
    }
}
