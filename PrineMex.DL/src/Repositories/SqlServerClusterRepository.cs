/*
 * Gives data access to SqlServerCluster entities, taking every query and save from RepositoryBase
 * and adding nothing of its own.
 */
#region References

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.SQL_Server;
using PrineMex.IDL;

#endregion

namespace PrineMex.DL.Repositories
{
    public class SqlServerClusterRepository : RepositoryBase<Domain.SQL_Server.SqlServerCluster>, ISqlServerClusterRepository
    {

        #region Constructors

        /// <summary>
        /// Passes the context factory straight to the base class; this class keeps no state of its
        /// own.
        /// </summary>
        public SqlServerClusterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        #endregion
    }
}
