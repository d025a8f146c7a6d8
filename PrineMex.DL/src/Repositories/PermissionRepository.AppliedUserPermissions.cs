/*
 * Runs a raw SQL query that pairs the asset group's UserId with each matching PermissionId,
 * keeping only rows where both asset type and view type are 20. It then yields one
 * UserPermissionInfo per UserId, holding that id and the list of its permission ids.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories;

public partial class PermissionRepository(GenericDbContextFactory<SqlDataContext> dbContextFactory) : RepositoryBase<Permission>(dbContextFactory), IPermissionRepository
{
    /// <summary>
    /// This is an iterator, so the query runs only when enumeration starts, and the context stays
    /// open until enumeration finishes or is disposed.
    /// </summary>
    public IEnumerable<UserPermissionInfo> ReadAllAppliedUserPermissions()
    {
        const string sql = @"
SELECT 
ag.UserId, 
ap.PermissionId
FROM cfg_UserPermissions up
INNER JOIN cfg_Users u ON up.UserId = u.UserId
INNER JOIN cfg_UserGroups ug ON u.UserGroupId = ug.UserGroupId
INNER JOIN cfg_AssetGroups ag ON ug.AssetGroupId = ag.AssetGroupId
INNER JOIN cfg_AssetPermission ap ON up.PermissionId = ap.PermissionId
AND ap.AssetTypeId = 20 
WHERE up.AssetViewTypeId = 20";

        using var sdc = new ContextManager(base.DbContextFactory);
        var sqlResults = sdc.Context.Database.SqlQueryRaw<UserPermissions>(sql);

        var result = sqlResults.GroupBy(p => p.UserId);
        foreach (var grouping in result)
        {
            yield return new UserPermissionInfo(grouping.Key, grouping.Select(p => p.PermissionId).ToList());
        }
    }

    /// <summary>
    /// SqlQueryRaw maps result columns to these properties by name, so renaming a property or a
    /// selected column breaks the mapping.
    /// </summary>
    private class UserPermissions // warning this class lines up to the query.
    {
        public int UserId { get; set; }
        public int PermissionId { get; set; }
    }
}
