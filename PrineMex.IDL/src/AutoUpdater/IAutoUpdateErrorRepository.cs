/*
 * Declares auto-update error data access, adding an error count for a given version string.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AutoUpdater
{
    public interface IAutoUpdateErrorRepository : IRepositoryBase<AutoUpdateError>
    {
        /// <summary>
        /// The context parameter defaults to null, so callers may leave it out.
        /// </summary>
        int GetErrorCountByVersion(string version, IDbContext context = null);
    }
}
