/*
 * Declares a lookup of the Linux memory module list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxMemoryModuleRepository : IRepositoryBase<LinuxMemoryModule>, ILinuxBaseRepository<LinuxMemoryModule>
{
    IList<LinuxMemoryModule> GetByAssetId(int assetId, IDbContext context);
}
