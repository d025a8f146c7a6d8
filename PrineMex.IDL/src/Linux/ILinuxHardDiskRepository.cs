/*
 * Declares a lookup of the Linux hard disk list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxHardDiskRepository : IRepositoryBase<LinuxHardDisk>, ILinuxBaseRepository<LinuxHardDisk>
{
    IList<LinuxHardDisk> GetByAssetId(int assetId, IDbContext context);
}
