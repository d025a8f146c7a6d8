/*
 * Reads permission rows from a stored procedure and yields one user's permission IDs grouped under
 * that user's ID.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;
using System.Data;

namespace PrineMex.DL.Repositories
{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        /// <summary>
        /// As an iterator, this does nothing until the result is enumerated, and the context stays
        /// open until enumeration ends.
        /// </summary>
        public IEnumerable<UserPermissionInfo> GetUserPermissions(int userId, IDbContext context)
        {
            using (var ctxManager = new ContextManager(DbContextFactory, context))
            {
                // The procedure's whole result is filtered in memory, so grouping yields at most
                // one item. For userId 5, the rows (5,1), (5,3) and (7,2) give 5 with [1,3].
                var groupedUserPermissionsResult = ((DatabaseContext) ctxManager.Context)
                    .Database.SqlQuery<UserPermissions>("sp_GetUserPermissions")
                    .Where(up => up.UserID == userId)
                    .GroupBy(up => up.UserID);

                foreach (var perm in groupedUserPermissionsResult)
                {
                    yield return new UserPermissionInfo(perm.Key, perm.Select(p => p.PermissionID).ToList());
                }
            }
        }
    }
}
