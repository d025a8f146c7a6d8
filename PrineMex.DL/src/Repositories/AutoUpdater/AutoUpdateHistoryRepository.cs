/*
 * Gives AutoUpdateHistory records a repository that adds no members of its own. It only passes the
 * context factory to RepositoryBase, so all of its behavior comes from the base class.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.AutoUpdater;
namespace PrineMex.DL.Repositories.AutoUpdater
{
    public class AutoUpdateHistoryRepository : RepositoryBase<AutoUpdateHistory>, IAutoUpdateHistoryRepository
    {
        #region Constructors
        public AutoUpdateHistoryRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        #endregion
    }
}
