/*
 * Declares Linux software reads by asset id and the distinct software uni ids in use, alongside
 * the shared asset-keyed delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxSoftwareRepository : IRepositoryBase<LinuxSoftware>, ILinuxBaseRepository<LinuxSoftware>
{
    IList<LinuxSoftware> GetByAssetId(int assetId, IDbContext context);

    IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context);
}
