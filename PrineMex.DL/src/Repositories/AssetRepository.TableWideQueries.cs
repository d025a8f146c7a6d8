/*
 * Runs queries that span the whole asset table: the earliest first-seen time, whether any asset of
 * type -1 has a version value set, and the IP address strings of assets whose numeric IP lies in a
 * range. The IPAddress overload converts both ends to strings and passes them to the string
 * overload.
 */
using log4net;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        public DateTime? GetFirstFirstseen(IDbContext context)
        {
            // Sorts the first-seen values in ascending order within the query and takes the first
            // one, which gives null when the table has no rows.
            return this.GetDbSet(context).Select(a => a.Firstseen).OrderBy(a => a).FirstOrDefault();
        }

        public bool DoAnyDalteLorWindowsAssetsExist(IDbContext context)
        {
            // OS is windows if (asset.Assettype == -1)
            return this.GetDbSet(context).Any(a => (int)a.Assettype == -1 && (!string.IsNullOrEmpty(a.DalteLorVersion) || !string.IsNullOrEmpty(a.DalteLorVersionDirect) || !string.IsNullOrEmpty(a.DalteLorVersionThroughRelay)));

        }

        public IEnumerable<string> GetIpAddressOfAssetsWithinIpRange(string ipStart, string ipEnd, IDbContext context)
        {
            long? ipStartNumeric = IpTools.IPtoIPnumeric(ipStart);
            long? ipEndNumeric = IpTools.IPtoIPnumeric(ipEnd);

            // Both ends of the range are included. The query is deferred, so it runs only when it
            // is enumerated, and the context must still be open at that point.
            return this.GetDbSet(context)
                .Where(a => a.IPNumeric >= ipStartNumeric && a.IPNumeric <= ipEndNumeric)
                .Select(a => a.IPAddress);
        }

        public IEnumerable<string> GetIpAddressOfAssetsWithinIpRange(IPAddress ipStart, IPAddress ipEnd, IDbContext context)
        {
            return this.GetIpAddressOfAssetsWithinIpRange(ipStart.ToString(), ipEnd.ToString(), context);
        }
    }
}
