/*
 * Declares Linux group reads by asset id, with tracking optionally disabled, alongside the shared
 * asset-keyed delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxGroupRepository : IRepositoryBase<LinuxGroup>, ILinuxBaseRepository<LinuxGroup>
{
    List<LinuxGroup> GetByAssetId(int assetId, IDbContext context, bool disableTracking = false);
}
