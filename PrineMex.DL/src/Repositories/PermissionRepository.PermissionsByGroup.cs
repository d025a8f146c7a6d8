/*
 * Reads user-to-permission links with raw SQL, groups the rows by user and lazily yields one
 * UserPermissionInfo per user.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using System.Collections.Generic;
using System.Linq;
namespace PrineMex.DL.Repositories

{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        public IEnumerable<PrineMex.Domain.UserPermissionInfo> GetPermissionsByGroup(UserContext userContext)
        {
            // Being an iterator, the method holds this context open until the caller finishes or
            // disposes the enumeration.
            using (var contextManager = new ContextManager(DbContextFactory, userContext))
            {
                string query = "SELECT up.UserId, up.PermissionId\r\n    FROM UserPermission up\r\n    INNER JOIN [Permission] p\r\n    ON up.PermissionId = p.Id";
                // The inner join drops links whose permission is missing, and users without rows
                // yield nothing.
                var groups = contextManager.Context.Database.SqlQuery<PermissionRepository.UserPermissions>(query).GroupBy(permission => permission.UserId);
                foreach (var group in groups)
                {
                    int userId = group.Key;
                    // Rows (5,1), (5,3), (7,2) give user 5 with [1,3] and user 7 with [2].
                    var permissionIds = group.Select(permission => permission.PermissionId).ToList<int>();
                    yield return new PrineMex.Domain.UserPermissionInfo(userId, permissionIds);
                }
            }
        }
    }
}
