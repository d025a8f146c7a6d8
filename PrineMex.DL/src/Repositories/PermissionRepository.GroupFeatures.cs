using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The Permission repository
    /// </summary>
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionRepository" /> class.
        /// </summary>
        /// <param name="dbContextFactory">
        /// The database context factory.
        /// </param>
        public PermissionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the users permission info.
        /// </summary>
        /// <param name="dbContext">
        /// The database context.
        /// </param>
        /// <returns>
        /// A list of the users permissions info.
        /// </returns>
        public IEnumerable<UserPermissionInfo> GetUsersPermissionInfo(IDbContext dbContext)
        {
            const string query = @"
SELECT 
    a.userid, 
    b.featureid, 
    b.state
FROM 
    io_groupusers AS a
INNER JOIN io_grouppermissions AS b ON a.groupid = b.groupid";

            // The query is deferred by yield, so the context is opened only when enumeration
            // starts and is disposed when it ends or the caller stops early.
            using (var ctx = new ContextManager(DbContextFactory, dbContext))
            {
                var queryResult = ((DatabaseContext)ctx.Context).Database.SqlQuery<UserPermissions>(query);

                // Grouping runs in memory over the raw rows, so every row of the join is read
                // before the first user is yielded.
                foreach (var group in queryResult.GroupBy(qr => qr.UserId))
                {
                    // Only feature ids are kept; the state column is read but dropped here. A user
                    // in several groups granting the same feature gets that id more than once.
                    yield return new UserPermissionInfo(group.Key, group.Select(queryResultItems => queryResultItems.FeatureId).ToList());
                }
            }
        }
    }
}
