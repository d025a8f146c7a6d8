/*
 * Provides the distinct share uni IDs by forwarding the request and the caller's database context
 * to the share repository, which does all the querying.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.Shares;
using PrineMex.IDL.Shares;

namespace PrineMex.BL.Shares
{
    public class ShareManager : IShareManager
    {
        #region Fields
        private readonly IShareRepository _shareRepository;
        #endregion //Fields

        #region Methods - Constructor

        public ShareManager(IShareRepository shareRepository)
        {
            // A null repository is rejected at construction time.
            _shareRepository = shareRepository ?? throw new ArgumentNullException(nameof(shareRepository));
        }
        #endregion //Methods - Constructor

        public IEnumerable<int> GetAllDistinctShareUniIds(IDbContext dbContext)
        {
            return _shareRepository.GetAllDistinctShareUniIds(dbContext);
        }
    }
}
