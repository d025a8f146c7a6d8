/*
 * Declares a lookup of the Linux file info list by asset id, together with the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxFileInfoRepository : IRepositoryBase<LinuxFileInfo>, ILinuxBaseRepository<LinuxFileInfo>
{
    IList<LinuxFileInfo> GetByAssetId(int assetId, IDbContext context);
}
