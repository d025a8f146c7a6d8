/*
 * Repository for the system warranty queue that adds one check on top of the base members: whether
 * an asset is already queued.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Warranty;
using System.Linq;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Warranty;

namespace PrineMex.DL.Repositories.Warranty
{
    public class SystemWarrantyQueueRepository : RepositoryBase<SystemWarrantyQueue>, ISystemWarrantyQueueRepository
    {
        public SystemWarrantyQueueRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns true when at least one queue row has this AssetId, so duplicate rows still count
        /// as queued.
        /// </summary>
        public bool IsAssetAlreadyInQueue(int assetId, IDbContext context)
        {
            return (from swq in GetDbSet(context) where swq.AssetId == assetId select swq).Any();
        }
    }
}
