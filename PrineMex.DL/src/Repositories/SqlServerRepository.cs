/*
 * Gives data access to SqlServer entities, taking every query and save from RepositoryBase and
 * adding no members of its own.
 */
#region References

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.SQL_Server;
using PrineMex.IDL;

#endregion

namespace PrineMex.DL.Repositories
{
    public class SqlServerRepository : RepositoryBase<Domain.SQL_Server.SqlServer>, ISqlServerRepository
    {

        #region Constructors

        /// <summary>
        /// Hands the context factory to the base class, which uses it.
        /// </summary>
        public SqlServerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        #endregion
    }
}
