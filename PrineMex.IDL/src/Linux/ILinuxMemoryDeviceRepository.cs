/*
 * Declares a lookup of the Linux memory device list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxMemoryDeviceRepository : IRepositoryBase<LinuxMemoryDevice>, ILinuxBaseRepository<LinuxMemoryDevice>
{
    IList<LinuxMemoryDevice> GetByAssetId(int assetId, IDbContext context);
}
