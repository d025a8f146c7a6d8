using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Represents an SystemInitialNetworkInterfaceRepository
    /// </summary>
    public class SystemInitialNetworkInterfaceRepository : RepositoryBase<SystemInitialNetworkInterface>, ISystemInitialNetworkInterfaceRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInitialNetworkInterfaceRepository"/> class.
        /// </summary>
        public SystemInitialNetworkInterfaceRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        /// <summary>
        /// Get the number of initial network interfaces for a scan server
        /// </summary>
        /// <returns></returns>
        public virtual int GetNumberOfInitialNetworkInterfacesForServer(IDB db, IDbConnection connection, string scanServer)
        {
            // COUNT(*) returns zero, not no rows, when the server has no interfaces, so the scalar
            // is always a number.
            string sql = "SELECT COUNT(*) FROM SystemInitialNetworkInterface WHERE ScanServer=@ScanServer";
            // FixDbNullInt covers a null or DBNull scalar so callers always get an int.
            return (Utils.FixDbNullInt(db.ExecuteScalar(connection, sql, db.NewDBParameter("@ScanServer", scanServer))));
        }

        /// <summary>
        /// Uses the passed context directly, with no ContextManager, so the caller owns the context
        /// and its lifetime.
        /// </summary>
        public List<SystemInitialNetworkInterface> GetByServerName(string scanServer, IDbContext context)
        {
            // The comparison is translated to SQL, so case sensitivity follows the column
            // collation, not C# string equality.
            return GetDbSet(context).Where(x => x.ScanServer == scanServer).ToList();
        }
    }
}
