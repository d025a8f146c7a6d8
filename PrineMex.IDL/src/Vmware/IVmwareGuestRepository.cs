/*
 * Removes a virtual machine by id and updates a guest's asset id from an old value to a new one.
 */
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Vmware
{
		public interface IVmwareGuestRepository : IRepositoryBase<VirtualMachine>
		{
				void RemoveVirtualMachine(int vmId, IDbContext context);
				void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context);
		}
}
