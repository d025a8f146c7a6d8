/*
 * Adds a check whether an asset id already has an entry in the warranty queue.
 */
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Warranty
{
	public interface ISystemWarrantyQueueRepository : IRepositoryBase<SystemWarrantyQueue>
	{
		bool IsAssetAlreadyInQueue(int assetId, IDbContext context);
	}
}
