/*
 * Scan-info repository that adds lookups of all scan entries for one asset Id and of a single
 * entry by MAC.
 */
namespace Ralvorix.OT.DL.Interfaces
{
    using Ralvorix.OT.Models;
    using System.Collections.Generic;

    internal interface IScanInfoRepository : IOtGenericRepository<ScanInfo>
    {
        List<ScanInfo> GetByAssetId(int assetId, IOtDbContext context);

        ScanInfo GetByMac(string mac, IOtDbContext context);
    }
}
