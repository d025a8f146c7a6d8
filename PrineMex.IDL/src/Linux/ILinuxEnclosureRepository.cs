/*
 * Declares a Linux enclosure lookup by asset id, together with the shared asset-keyed delete.
 */
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxEnclosureRepository : IRepositoryBase<LinuxEnclosure>, ILinuxBaseRepository<LinuxEnclosure>
{
    LinuxEnclosure GetByAssetId(int assetId, IDbContext context);
}
