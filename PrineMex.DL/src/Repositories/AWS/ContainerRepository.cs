/*
 * Reads and deletes AWS container and instance records through Entity Framework Core. Each method
 * wraps the caller's IDbContext and the repository's factory in a ContextManager, which is
 * disposed when the method returns, and queries through that manager's context. Lookups return
 * lists, or null when nothing matches. The delete method removes the instances tied to the given
 * asset ids and then the containers, inside one transaction.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.AWS {
	public class ContainerRepository : RepositoryBase<Container>, IContainerRepository {
		public ContainerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public void RemoveAwsRecordsByAssetIds(List<int> assetIds, IDbContext context) {
            // A null or empty id list returns at once without touching the database.
            if (assetIds == null || assetIds.Count == 0) {
                return;
            }
            using var contextManager = new ContextManager(this.DbContextFactory, context);
            var dbContext = (DbContext)contextManager.Context;
            // A transaction is started only when none is active. If the caller already has one,
            // this stays null, so the commit and dispose below are skipped and the caller's
            // transaction decides the outcome.
            var transaction = dbContext.Database.CurrentTransaction == null ? dbContext.Database.BeginTransaction() : null;
            try {
                // ExecuteDelete issues a bulk SQL DELETE without loading or tracking entities.
                // Instances are removed before containers within the same transaction.
                dbContext.Set<Instance>().Where(i => assetIds.Contains(i.AssetId)).ExecuteDelete();
                dbContext.Set<Container>().Where(c => assetIds.Contains(c.AssetId)).ExecuteDelete();
                // If either delete throws, Commit is skipped and the Dispose in finally ends the
                // uncommitted transaction without saving.
                transaction?.Commit();
            } finally {
                transaction?.Dispose();
            }
        }

		/// <summary>
		/// Returns a list of AWS containers with the given region code
		/// </summary>
		public List<Container> GetContainersByRegion(string regionCode, IDbContext context) {
			using var contextManager = new ContextManager(this.DbContextFactory, context);
			// Contains is a substring match, so a code of "us-east" also returns containers in
			// "us-east-1" and "us-east-2".
			return GetDbSet(contextManager.Context).Where(x => x.RegionCode.Contains(regionCode)).ToList();
		}

		public List<Container> GetContainersByVpcId(List<string> vpcIds, IDbContext context) {
			using var contextManager = new ContextManager(this.DbContextFactory, context);
			// The id list is translated to an IN filter, so an empty list matches no containers.
			return GetDbSet(contextManager.Context).Where(x => vpcIds.Contains(x.VpcId)).ToList();
		}

		/// <summary>
		/// Returns a list of all container instances in the database, including their asset
		/// </summary>
		public List<Instance> GetAllContainerInstances(IDbContext context) {
			using var contextManager = new ContextManager(this.DbContextFactory, context);
			return contextManager.Context.Set<Instance>().AsSingleQuery().Include(i => i.Asset).ToList();
		}

		/// <summary>
		/// Returns a list of all container assets in the database
		/// </summary>
		public List<Domain.Asset> GetAllContainerAssets(IDbContext context) {
			using var contextManager = new ContextManager(this.DbContextFactory, context);
			// Projects one Asset per container row, so the list follows the container table rather
			// than a distinct set of assets.
			return GetDbSet(contextManager.Context).Select(x => x.Asset).ToList();
		}

		/// <summary>
		/// Get asset by assetId
		/// </summary>
		/// <param name="assetId">int</param>
		/// <returns>Container</returns>
		public Container FindByAssetId(int assetId, IDbContext context) {
			// Delegates to the base FirstOrDefault, so it yields null when no container has this
			// asset id.
			return base.FirstOrDefault(x => x.AssetId == assetId, context);
		}


        public List<Instance> GetInstancesByVpcId(List<string> vpcIds, IDbContext context) {
            using var contextManager = new ContextManager(this.DbContextFactory, context);
            // Flattens the instances of every container whose VpcId is in the list into a single
            // list.
            return GetDbSet(contextManager.Context).AsSingleQuery().Include(c=>c.Instances).Where(c=>vpcIds.Contains(c.VpcId)).SelectMany(c=>c.Instances).ToList();
        }

        public Instance GetInstanceByAssetId(int assetId, IDbContext context) {

            using var contextManager = new ContextManager(this.DbContextFactory, context);
            // Returns null when no instance has this asset id.
            return contextManager.Context.Set<Instance>().FirstOrDefault(i => i.AssetId == assetId);
        }

        public Container GetContainerByContainerId(int containerId, IDbContext context) {
            using var contextManager = new ContextManager(this.DbContextFactory, context);
            return GetDbSet(contextManager.Context).FirstOrDefault(x => x.Id == containerId);
		}
	}
}
