/*
 * Declares a lookup of the Linux physical processor list by asset id, alongside the shared
 * asset-keyed delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxPhysicalProcessorRepository : IRepositoryBase<LinuxPhysicalProcessor>, ILinuxBaseRepository<LinuxPhysicalProcessor>
{
    IList<LinuxPhysicalProcessor> GetByAssetId(int assetId, IDbContext context);
}
