using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.AutoUpdater;

namespace PrineMex.DL.Repositories.AutoUpdater
{
    /// <summary>
    /// Each scanning server's state of an update (glidr.ls_as_autoupdater), which the auto-update managers read and
    /// set through the base repository's calls.
    /// </summary>
    public class AsServerAutoUpdateRepository : RepositoryBase<AsServerAutoUpdate>, IAsServerAutoUpdateRepository
    {
        public AsServerAutoUpdateRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
