using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using System.Collections.Generic;
using System.Linq;
using DomainPermission = PrineMex.Domain.Permission;
using DomainUserPermissionInfo = PrineMex.Domain.UserPermissionInfo;

namespace PrineMex.DL.Repositories
{
	/// <summary>
	/// Provides CRUD and query operations for <see cref="DomainPermission"/> entities.
	/// </summary>
	public partial class PermissionRepository : RepositoryBase<DomainPermission>, IPermissionRepository
	{
		/// <summary>
		/// Retrieves all user permissions from the database, grouping permission identifiers by user identifier.
		/// </summary>
		/// <remarks>
		/// This method executes a raw SQL query to obtain user permission data, groups the results by user,
		/// and constructs <see cref="DomainUserPermissionInfo"/> objects containing the associated permission identifiers.
		/// </remarks>
		/// <param name="context">The database context used to execute the query.</param>
		/// <returns>
		/// An enumerable collection of <see cref="DomainUserPermissionInfo"/>, each representing a user and their associated permissions.
		/// </returns>
		public IEnumerable<DomainUserPermissionInfo> GetAllUserPermissions(IDbContext context)
		{
			using (var cm = new ContextManager(DbContextFactory, context))
			{
				string sqlQuery = SqlQueries.GetUserPermissions;
				// GroupBy runs in memory over the materialized SqlQuery rows, so the whole
				// permission table is read before grouping. The cast requires the managed context
				// to be a DatabaseContext.
				var result = ((DatabaseContext)cm.Context).Database.SqlQuery<UserPermissions>(sqlQuery)
								.GroupBy(x => x.IdUser);

				// Because the method is an iterator, the query and the using block only run when
				// the caller enumerates. The context stays in use until enumeration ends or the
				// enumerator is disposed.
				foreach (var item in result)
				{
					// ToList copies each group's identifiers, so a user's list stays usable after
					// iteration ends. Duplicate rows keep their duplicate identifiers.
					yield return new DomainUserPermissionInfo(item.Key, item.Select(x => x.IdPermission).ToList());
				}
			}
		}
	}
}
