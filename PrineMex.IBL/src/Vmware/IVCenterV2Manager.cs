/*
 * Scan returns a VCenter from credentials and an address; SaveOrUpdateData takes it with a
 * database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.vCenter;

namespace PrineMex.IBL.Vmware
{
	public interface IVCenterV2Manager
	{
		VCenter Scan(string username, string password, string ipAddress);
		int SaveOrUpdateData(VCenter vCenter, IDbContext dbContext);
	}
}
