/*
 * Declares a Linux BIOS lookup by asset id, together with the shared asset-keyed delete.
 */
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxBiosRepository : IRepositoryBase<LinuxBios>, ILinuxBaseRepository<LinuxBios>
{
    LinuxBios GetByAssetId(int assetId, IDbContext context);
}
