/*
 * Permission repository contract with lookups by permission id or role id and a listing filtered
 * by an array of integer types. It also has a read that returns UserPermissionInfo items.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    public interface IPermissionRepository : IRepositoryBase<Permission>
    {
        IEnumerable<UserPermissionInfo> GetUserPermissionInfo(IDbContext context);
        Permission GetByPermissionId(int permissionId, IDbContext context);
        List<Permission> GetByRoleId(int roleId, IDbContext context);
        List<Permission> GetAll(IDbContext context, int[] types);
    }
}
