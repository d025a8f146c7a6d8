/*
 * Reads report permissions with a raw SQL query and groups the rows by user, so each user id comes
 * back with its list of role ids. The method is an iterator, so the query runs only when the
 * caller starts enumerating, and the context is disposed when enumeration ends.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        /// <summary>
        /// return user ids with permissions
        /// </summary>
        public IEnumerable<UserPermissionInfo> GetUserPermissions()
        {
            // Only rows with OBJECT_TYPE 4 and an ITEM_ID matching a REPORT_ID in dbo.reports are
            // returned, so a user can appear once per matching report.
            var sqlQuery = @"SELECT P.USER_ID, P.ROLE_ID FROM PERMISSION P
                                  JOIN dbo.reports r
                                        ON r.REPORT_ID = P.ITEM_ID
                                  WHERE P.OBJECT_TYPE = 4";
            using (var cm = new ContextManager(DbContextFactory))
            {
                // Grouping happens in memory on the materialized rows: rows (7,1), (7,3), (9,2)
                // yield user 7 with roles [1,3] and user 9 with [2]; repeated roles are kept.
                foreach (var item in ((DatabaseContext)cm.Context).Database.SqlQuery<UserPermissions>(sqlQuery)
                    .GroupBy(g => g.UserId))
                {
                    yield return new UserPermissionInfo(item.Key, item.Select(s => s.RoleId).ToList());
                }
            }
        }
    }
}
