/*
 * Reads permissions through EF Core: lookups by id, by role or by a set of ids, and a flattened
 * list of which users hold which permissions through their roles. Only GetUserPermissionInfo wraps
 * the context in a ContextManager; the other queries use the passed context directly.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        public PermissionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IEnumerable<UserPermissionInfo> GetUserPermissionInfo(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // Each permission is expanded to every role holding it and every user in that role,
            // then grouped by user id, so a permission reached through two of one user's roles
            // appears twice.
            var query = from p in GetDbSet(contextManager.Context)
                        where p.Roles.Any()
                        from r in p.Roles
                        from u in r.Users
                        group p by u.Id into g
                        select new
                        {
                            UserId = g.Key,
                            PermissionIds = g.Select(p => p.Id)
                        };


            // AsEnumerable ends the database query, and the flattening runs in memory: user 5 with
            // permissions 1 and 2 yields two UserPermissionInfo items.
            return query.AsEnumerable().SelectMany(x => x.PermissionIds.Select(p => new UserPermissionInfo { UserId = x.UserId, PermissionId = p })).ToList();
        }

        public Permission GetByPermissionId(int permissionId, IDbContext context)
        {
            // Returns null when no permission has this id.
            return GetDbSet(context).FirstOrDefault(p => p.Id == permissionId);
        }
        public List<Permission> GetByRoleId(int roleId, IDbContext context)
        {
            return GetDbSet(context).Where(p => p.Roles.Any(r => r.Id == roleId)).ToList();
        }

        public List<Permission> GetAll(IDbContext context, int[] types)
        {
            // The array is matched against permission Ids; an empty array gives an empty list.
            return GetDbSet(context).Where(p => types.Contains(p.Id)).ToList();
        }

        public class UserPermissions
        {
            public int UserId { get; set; }
            public int PermissionId { get; set; }
        }
    }
}
