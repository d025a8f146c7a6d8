/*
 * Declares a Linux baseboard lookup by asset id, together with the shared asset-keyed delete.
 */
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxBaseboardRepository : IRepositoryBase<LinuxBaseboard>, ILinuxBaseRepository<LinuxBaseboard>
{
    LinuxBaseboard GetByAssetId(int assetId, IDbContext context);
}
