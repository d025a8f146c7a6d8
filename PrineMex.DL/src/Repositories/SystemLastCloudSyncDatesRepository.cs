/*
 * Exposes SystemLastCloudSyncDates records through the shared repository base and adds no queries
 * or state of its own.
 */
using System.Data.Common;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Any members ISystemLastCloudSyncDatesRepository requires come from RepositoryBase, since
    /// none are declared here.
    /// </summary>
    public class SystemLastCloudSyncDatesRepository : RepositoryBase<SystemLastCloudSyncDates>, ISystemLastCloudSyncDatesRepository
    {
       /// <summary>
        /// Initializes a new instance of the <see cref="SystemLastCloudSyncDatesRepository"/> class.
        /// </summary>
        public SystemLastCloudSyncDatesRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
            
        }
    }
}
