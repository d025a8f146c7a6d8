using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.HyperV;
using PrineMex.DL.Repositories.Base;

namespace PrineMex.DL.Repositories.HyperV
{
    public class HyperVGuestRepository : RepositoryBase<HyperVGuest>, IHyperVGuestRepository
    {
        public HyperVGuestRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the hyper V guest Id (database primary key) by the guest's asset Id.
        /// </summary>
        public int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context)
        {
            // The context manager is given the caller's context, so the lookup can run inside that
            // context rather than its own.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                var hyperVGuest = GetDbSet(contextManager.Context).FirstOrDefault(x => x.GuestAssetId == assetId);
                return hyperVGuest?.Id;
            }
        }

        /// <summary>
        /// Gets the hyper V guests by the guests their asset Ids.
        /// </summary>
        public List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // Guests without a guest asset are skipped; an empty list gives an empty result.
                var hyperVGuest = GetDbSet(contextManager.Context).Where(x => x.GuestAssetId.HasValue && assetIds.Contains(x.GuestAssetId.Value)).ToList();
                return hyperVGuest;
            }
        }

        public int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // The name is matched only among guests whose AssetId equals the host's asset, so
                // the same name on another host is not found.
                var hyperVGuest = GetDbSet(contextManager.Context).FirstOrDefault(x => x.Name == name && x.AssetId == hostAssetId);
                return hyperVGuest?.Id;
            }
        }

        /// <summary>
        /// Checks if a guest asset is linked to a different instance.
        /// </summary>
        public bool IsGuestAssetLinkedToDifferentInstance(int guestAssetId, string instanceId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // A null or empty instance Id cannot be told apart from any stored one, so any
                // guest linked to the asset counts as a different instance.
                if (string.IsNullOrEmpty(instanceId))
                {
                    return GetDbSet(contextManager.Context).Any(x => x.GuestAssetId == guestAssetId);
                }
                // With an instance Id, only links held by guests with a different instance Id
                // count, so a guest that already owns this asset under the same instance is not
                // reported.
                return GetDbSet(contextManager.Context).Any(x => x.GuestAssetId == guestAssetId && x.InstanceId != instanceId);
            }
        }

        /// <summary>
        /// Gets the guest asset Id of the guest with the given instance Id.
        /// </summary>
        public int? GetGuestAssetIdByInstanceId(string instanceId, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                // Guests with no guest asset are skipped, so null means no linked guest for this
                // instance rather than a guest without an asset.
                return GetDbSet(manager.Context).Where(x => x.InstanceId == instanceId && x.GuestAssetId != null).Select(x => x.GuestAssetId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Updates the guest asset Id for the guest with the given old guest asset Id to the new guest asset Id.
        /// </summary>
        public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                // Only the first guest linked to the old asset is moved; if several guests share
                // that asset, the rest keep the old link. Nothing is saved when no guest matches.
                var hyperVGuest = GetDbSet(manager.Context).FirstOrDefault(x => x.GuestAssetId == oldGuestAssetId);
                if (hyperVGuest != null)
                {
                    hyperVGuest.GuestAssetId = newGuestAssetId;
                    UpdateAndSave(hyperVGuest, manager.Context);
                }
            }
        }
    }
}
