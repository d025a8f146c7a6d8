/*
 * Declares a lookup of the Linux processor list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxProcessorRepository : IRepositoryBase<LinuxProcessor>, ILinuxBaseRepository<LinuxProcessor>
{
    IList<LinuxProcessor> GetByAssetId(int assetId, IDbContext context);
}
