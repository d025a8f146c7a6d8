/*
 * Gives access to SystemPackageLog records through the generic repository base and adds no
 * queries. SystemPackageScheduleRepository reads the same table through raw SQL counts.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.Domain.Deployment;
using PrineMex.Utilities;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Any members ISystemPackageLogRepository requires are supplied by RepositoryBase, since none
    /// are declared here.
    /// </summary>
    public class SystemPackageLogRepository : RepositoryBase<SystemPackageLog>, ISystemPackageLogRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemPackageLogRepository"/> class.
        /// </summary>
        public SystemPackageLogRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}
