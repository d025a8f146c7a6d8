using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// The fingerprints stored for assets (dbo.AssetFingerPrint), which the recognition manager sends
    /// for an asset's recognition.
    /// </summary>
    [CLSCompliant(false)]
    public class AssetFingerPrintRepository : RepositoryBase<AssetFingerPrint>, IAssetFingerPrintRepository
    {
        public AssetFingerPrintRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<AssetFingerPrint> GetByAssetId(int assetId, IDbContext context)
        {
            return GetByAssetIds(new List<int> { assetId }, context);
        }

        /// <summary>
        /// Untracked, as the device fingerprints by MAC; one list for all the assets.
        /// </summary>
        public IList<AssetFingerPrint> GetByAssetIds(List<int> assetIds, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            return base.GetDbSet(cm.Context)
                .Where(x => assetIds.Contains(x.AssetId))
                .AsNoTracking()
                .ToList();
        }
    }
}
