/*
 * Extends the Role repository base with a lookup by role id and a listing of all roles.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface IRoleRepository : IRepositoryBase<Role>
    {
        Role GetByRoleId(int roleId, IDbContext context);

        List<Role> GetAllRoles(IDbContext context);
    }
}
