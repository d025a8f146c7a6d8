/*
 * Declares a lookup of the Linux graphics card list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxGraphicsCardRepository : IRepositoryBase<LinuxGraphicsCard>, ILinuxBaseRepository<LinuxGraphicsCard>
{
    IList<LinuxGraphicsCard> GetByAssetId(int assetId, IDbContext context);
}
