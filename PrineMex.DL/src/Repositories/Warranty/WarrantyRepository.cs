/*
 * Collects the asset IDs of warranty records with no recorded last success, so those assets can be
 * scanned again.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Warranty;

namespace PrineMex.DL.Repositories.Warranty
{
    public class WarrantyRepository : RepositoryBase<Domain.Warranty.Warranty>, IWarrantyRepository
    {
        public WarrantyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<int> GetAllFailedAssetWarrantiesToRescan(IDbContext context)
        {
            // Only AssetId is projected, and ToList runs the query at once; an empty list means
            // nothing needs a rescan.
            return GetDbSet(context)
                .Where(x => x.LastWarrantySuccess == null)
                .Select(x => x.AssetId)
                .ToList();
        }
    }
}
