/*
 * Declares a single Linux memory controller lookup by asset id, alongside the shared asset-keyed
 * delete.
 */
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxMemoryControllerRepository : IRepositoryBase<LinuxMemoryController>, ILinuxBaseRepository<LinuxMemoryController>
{
    LinuxMemoryController GetByAssetId(int assetId, IDbContext context);
}
