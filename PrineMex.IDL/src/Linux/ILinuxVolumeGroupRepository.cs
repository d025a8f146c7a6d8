/*
 * Extends the Linux base repository for volume groups with a lookup by asset id. It also adds two
 * deletes that take caller-built lists of logical and physical volumes, each run against the
 * context the caller passes.
 */
namespace PrineMex.IDL.Linux;

#region

using Domain.Linux;
using EF.Toolkit;
using PrineMex.IDL.Base;
using System.Collections.Generic;

#endregion

public interface ILinuxVolumeGroupRepository : ILinuxBaseRepository<LinuxVolumeGroup>
{
	IList<LinuxVolumeGroup> GetByAssetId(int assetId, IDbContext context);
	void DeleteLogicalVolumes(List<LinuxLogicalVolume> toDelete, IDbContext context);
	void DeletePhysicalVolumes(List<LinuxPhysicalVolume> toDelete, IDbContext context);
}
