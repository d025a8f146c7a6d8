/*
 * Reads roles with their Permissions eager-loaded by one SQL query rather than split queries,
 * either one role by id or every role. Each read goes through a ContextManager built from the
 * factory and the caller's context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories;

public class RoleRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<Role>(dbContextFactory), IRoleRepository
{
    /// <summary>
    /// Returns null when no role has the given id.
    /// </summary>
    public Role? GetByRoleId(int roleId, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(x => x.Permissions)
            .FirstOrDefault(x => x.Id == roleId);
    }

    public List<Role> GetAllRoles(IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(x => x.Permissions)
            .ToList();
    }
}
