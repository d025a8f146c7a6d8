/*
 * Repository for SNMP ARP entries that adds a lookup of every entry belonging to one asset.
 */
namespace PrineMex.DL.Repositories
{
    using System.Collections.Generic;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain;
    using PrineMex.IDL;

    public class SnmpArpRepository : RepositoryBase<SnmpArp>, ISnmpArpRepository
    {
        public SnmpArpRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<SnmpArp> GetByAssetId(int assetId, IDbContext context)
        {
            // Filtering is delegated to the base FindBy, and the caller's context is passed
            // straight through.
            return this.FindBy(arp => arp.AssetID == assetId, context);
        }
    }
}
