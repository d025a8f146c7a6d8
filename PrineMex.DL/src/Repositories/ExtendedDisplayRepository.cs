using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using System.Linq;
using LanDataExtTb = PrineMex.Domain.ExtendedDisplay;

namespace PrineMex.DL.Repositories
{
	/// <summary>
	/// Handles repository operations related to extended display entities, including CRUD functionality and extensions specific to display management and validation.
	/// </summary>
	public sealed class ExtendedDisplayRepository : RepositoryBase<LanDataExtTb>, IExtendedDisplayRepository
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedDisplayRepository"/> class, which manages the persistence of extended display data.
		/// </summary>
		/// <param name="dbContextFactory">The <see cref="IDbContextFactory"/> used to create database contexts for repository operations.</param>
		public ExtendedDisplayRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
		{
		}
		/// <summary>
		/// Retrieves the first <see cref="LanDataExtTb"/> entity matching the specified asset identifier using the provided <see cref="IDbContext"/>, or returns null if no such entity exists.
		/// </summary>
		/// <param name="assetId">The asset identifier for which to retrieve the <see cref="LanDataExtTb"/> entity.</param>
		/// <param name="context">The <see cref="IDbContext"/> instance used for database operations.</param>
		/// <returns>The first <see cref="LanDataExtTb"/> entity matching the asset identifier,
		/// or <c>null</c> if no entity is found.</returns>
		public LanDataExtTb GetByAssetId(int assetId, IDbContext context)
		{
			// ContextManager gets both the factory and the caller's context, and the query runs
			// inside its using block, so it completes before the manager is disposed.
			using (var cm = new ContextManager(DbContextFactory, context))
			{
				// When several rows share the asset identifier, FirstOrDefault returns one of them
				// with no ordering, so callers should not rely on which one.
				return GetDbSet(cm.Context).FirstOrDefault(e => e.AssetId == assetId);
			}
		}
		/// <summary>
		/// Deletes all <see cref="LanDataExtTb"/> entities associated with the specified asset identifier and returns the number of entities removed.
		/// </summary>
		/// <param name="assetId">The asset identifier whose related <see cref="LanDataExtTb"/> entities will be deleted.</param>
		/// <param name="context">The database context used to execute the deletion operation.</param>
		/// <returns>The number of <see cref="LanDataExtTb"/> entities that were deleted.</returns>
		public int DeleteByAssetId(int assetId, IDbContext context)
		{
			// RemoveBy gets every row for the asset, and its return value is passed back as the
			// number removed, so an asset with no rows gives zero.
			return RemoveBy(e => e.AssetId == assetId, context);
		}
		/// <summary>
		/// Determines whether the specified database context contains any <see cref="LanDataExtTb"/> entities.
		/// </summary>
		/// <param name="context">The database context to examine for the presence of <see cref="LanDataExtTb"/> entities.</param>
		/// <returns><c>true</c> if at least one <see cref="LanDataExtTb"/> entity exists in the context; otherwise, <c>false</c>.</returns>
		public bool IsExtendedDisplayDataInDb(IDbContext context)
		{
			// Only the table's first row is read, so an empty table gives false and no full count
			// is run. Unlike the other methods, no ContextManager is made here, so the context
			// passed in is used as is.
			return GetDbSet(context).FirstOrDefault() != null;
		}
	}
}
