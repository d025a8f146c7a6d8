using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Mac;
using PrineMex.IDL.Mac;

namespace PrineMex.DL.Repositories.Mac
{
    /// <summary>The MacOsInfo repository.</summary>
    public class MacOsInfoRepository : RepositoryBase<MacOsInfo>, IMacOsInfoRepository
    {
        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="MacOsInfoRepository" /> class.</summary>
        /// <param name="dbContextFactory">The db context factory.</param>
        public MacOsInfoRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        /// <summary>
        /// Removes the macOS details stored for one asset through the caller's context. The
        /// returned count is whatever RemoveBy reports for the rows matching the AssetId. Zero
        /// means nothing matched.
        /// </summary>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(x => x.AssetId == assetId, context);
        }
    }
}
