/*
 * Makes SystemReport records available through the generic repository base, with no queries or
 * state of its own.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;


namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// RepositoryBase supplies every member that ISystemReportRepository requires.
    /// </summary>
    public class SystemReportRepository : RepositoryBase<SystemReport>, ISystemReportRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemReportRepository"/> class.
        /// </summary>
        public SystemReportRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}
