/*
 * Looks up one Asset by its IP address through a context that OtContextManager either borrows from
 * the caller or creates.
 */
using System.Linq;
using Ralvorix.OT.DL.Interfaces;
using Ralvorix.OT.DL.Toolkit;
using Ralvorix.OT.Models;

namespace Ralvorix.OT.DL
{
    internal class AssetRepository : OtGenericRepository<Asset>, IAssetRepository
    {
        public AssetRepository(IOtDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public Asset GetByIp(string IP, IOtDbContext context)
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                // Exact string match on IP; returns null when no asset has this IP, and one of
                // them if several do.
                return GetDbSet(con.Context).FirstOrDefault(x => x.IP == IP);
            }
        }
    }
}
