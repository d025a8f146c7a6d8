/*
 * Extends the Linux base repository for systems with a lookup by asset id that returns a single
 * result.
 */
namespace PrineMex.IDL.Linux;

#region

using Domain.Linux;
using EF.Toolkit;
using PrineMex.IDL.Base;

#endregion

public interface ILinuxSystemRepository : ILinuxBaseRepository<LinuxSystem>
{
	LinuxSystem GetByAssetId(int assetId, IDbContext context);
}
