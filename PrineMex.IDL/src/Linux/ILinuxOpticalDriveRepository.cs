/*
 * Declares a lookup of the Linux optical drive list by asset id, alongside the shared asset-keyed
 * delete.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxOpticalDriveRepository : IRepositoryBase<LinuxOpticalDrive>, ILinuxBaseRepository<LinuxOpticalDrive>
{
    IList<LinuxOpticalDrive> GetByAssetId(int assetId, IDbContext context);
}
