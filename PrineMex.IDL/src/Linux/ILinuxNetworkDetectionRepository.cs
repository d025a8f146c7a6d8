/*
 * Declares a lookup of the Linux network detection list by asset id, alongside the shared
 * asset-keyed delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxNetworkDetectionRepository : IRepositoryBase<LinuxNetworkDetection>, ILinuxBaseRepository<LinuxNetworkDetection>
{
    IList<LinuxNetworkDetection> GetByAssetId(int assetId, IDbContext context);
}
