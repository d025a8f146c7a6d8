/*
 * Reads every user-role link with a raw SQL query and groups the rows in memory by user. It yields
 * one UserPermissionInfo per user, listing that user's role ids as permission ids.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Entreg = PrineMex.Domain.IPermission;
using Entity = PrineMex.Domain.Permission;
using EntityRole = PrineMex.Domain.Role;
using Interreg = PrineMex.IDL.IPermissionRepository;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    ///     Repository of Permission-entity
    /// </summary>
    public partial class PermissionRepository : RepositoryBase<Entity>, Interreg
    {

        /// <summary>
        /// This is an iterator, so the query runs only when the caller enumerates. The
        /// ContextManager stays open until enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<UserPermissionInfo> GetUserPermissions(IDbContext context)
        {
            using (var manager = new ContextManager(this.DbContextFactory, context))
            {
                // Inner joins drop users with no role link, so those users get no entry. The role
                // id is returned under the name PermissionId so that it binds to UserPermissions.
                var queryText = @"
                select u.UserId, r.RoleId as PermissionId
                from dbo.[Role] as Role 
                inner join dbo.[RoleUserLink] as RoleUserLink
                on Role.RoleId = RoleUserLink.RoleId
                inner join dbo.[User] as u
                on RoleUserLink.UserId = u.UserId
                inner join dbo.[Role] as r
                on RoleUserLink.RoleId = r.RoleId";

                var query = ((DatabaseContext)manager.Context).Database.SqlQuery<UserPermissions>(queryText);


                // GroupBy works on the rows after they are read. For example, rows (1,10), (1,11)
                // and (2,10) yield user 1 with [10, 11] and user 2 with [10].
                using (var list = query.GroupBy(x => x.UserId).GetEnumerator())
                {
                    while (list.MoveNext())
                    {
                        yield return new UserPermissionInfo(list.Current.Key,
                            list.Current.Select(x => x.PermissionId).ToList());
                    }
                }
            }
        }
    }
}
