/*
 * Reads ScanInfo rows for an asset or by MAC address, each call running on the caller's context if
 * given, else on a short-lived one disposed when the using block ends.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit.Queryable;
using Ralvorix.OT.DL.Interfaces;
using Ralvorix.OT.DL.Toolkit;
using Ralvorix.OT.Models;

namespace Ralvorix.OT.DL
{
    internal class ScanInfoRepository : OtGenericRepository<ScanInfo>, IScanInfoRepository
    {
        public ScanInfoRepository(IOtDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<ScanInfo> GetByAssetId(int assetId, IOtDbContext context)
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                // ToList runs the query inside the using block, before a context created here is
                // disposed; an asset with no scans gives an empty list.
                return GetDbSet(con.Context).Where(x => x.AssetId == assetId).ToList();
            }
        }

        public ScanInfo GetByMac(string mac, IOtDbContext context)
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                // The two collections are loaded by Include because lazy loading is off on
                // OtDatabaseContext; returns null when no MAC matches.
                return GetDbSet(con.Context)
                    .Include(x => x.ExtendedScanInfos)
                    .Include(x => x.ScanErrors)
                    .FirstOrDefault(x => x.Mac == mac);
            }
        }
    }
}
