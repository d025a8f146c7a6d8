/*
 * Declares a lookup of the Linux physical hard disk list by asset id, alongside the shared
 * asset-keyed delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxPhysicalHardDiskRepository : IRepositoryBase<LinuxPhysicalHardDisk>, ILinuxBaseRepository<LinuxPhysicalHardDisk>
{
    IList<LinuxPhysicalHardDisk> GetByAssetId(int assetId, IDbContext context);
}
