/*
 * Cleans up share uni rows as an IUniCleanupManager: it returns the unis the repository reports as
 * unused, removes a supplied set of them, or removes those older than a given number of days.
 * Every data operation runs in the repository on the caller's context. Only the age-based removal
 * first checks this server's entry in the scan configuration.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Shares;
using PrineMex.IBL.Shares;
using PrineMex.IBL.UniTables;
using PrineMex.IDL.Shares;

namespace PrineMex.BL.Shares
{
    [CLSCompliant(false)]
    public class ShareUniManager : IShareUniManager, IUniCleanupManager
    {
        #region Fields
        private readonly IShareUniRepository _shareUniRepository;
        private readonly IScanConfig _scanConfig;
        #endregion

        #region Methods - Constructor
        public ShareUniManager(IShareUniRepository shareUniRepository,
                               IScanConfig scanConfig)
        {
            _shareUniRepository = shareUniRepository ?? throw new ArgumentNullException(nameof(shareUniRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }
        #endregion //Methods - Constructor

        #region Methods
        /// <summary>
        /// Get All ShareUnis that aren't used by tAssetShare
        /// </summary>
        /// <returns>An enumeration of <see cref="ShareUni">AssetShareUni</see></returns>
        public IEnumerable<ShareUni> GetAllUnusedShareUnis(IDbContext dbContext)
        {
            return _shareUniRepository.GetAllUnusedShareUnis(dbContext);
        }

        public void RemoveAndSaveMultiple(IEnumerable<ShareUni> unusedShareUnis, IDbContext dbContext)
        {
            _shareUniRepository.RemoveAndSaveMultiple(unusedShareUnis, dbContext);
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // Returns early when the current server is not configured to clean share unis;
            // numberOfDays is then ignored and nothing is deleted.
            if (!_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanShareUnis)
            {
                return;
            }
            _shareUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
        #endregion //Methods
    }
}
