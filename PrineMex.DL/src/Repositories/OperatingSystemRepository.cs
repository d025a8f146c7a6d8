using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.Logging;
using OperatingSystem = PrineMex.Domain.OperatingSystem;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Represents the database operation for a single instance of the <see cref="OperatingSystem"/> type.
    /// </summary>
    public class OperatingSystemRepository : RepositoryBase<OperatingSystem>, IOperatingSystemRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The factory used to create database contexts.</param>
        public OperatingSystemRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }

        /// <summary>
        /// Gets a <see cref="List{T}"/> containing all the OperatingSystems with a particular AssetId.
        /// </summary>
        /// <param name="assetId">The Id of the asset the OperatingSystems belong to.</param>
        /// <param name="context">The <see cref="IDbContext"/> to use.</param>
        /// <returns>A <see cref="List{T}"/> containing all the OperatingSystems with a particular AssetId.</returns>
        public List<OperatingSystem> GetByAssetId(int assetId, IDbContext context)
        {
            // The query runs inside this using scope, so it must finish before the scope ends and
            // the manager is disposed.
            using var contextManager = new ContextManager(DbContextFactory, context);
            // ToList runs the query now, before the manager is disposed; returning the bare query
            // would defer execution until after disposal. An asset with no operating systems gives
            // an empty list, not null.
            return base.GetDbSet(contextManager.Context).Where(obj => obj.AssetId == assetId).ToList();
        }
    }
}
