/*
 * Declares a lookup of the Linux PCI card list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxPciCardRepository : IRepositoryBase<LinuxPciCard>, ILinuxBaseRepository<LinuxPciCard>
{
    IList<LinuxPciCard> GetByAssetId(int assetId, IDbContext context);
}
