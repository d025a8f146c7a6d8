/*
 * Extends the Linux base repository for volumes with a list lookup by asset id.
 */
namespace PrineMex.IDL.Linux;

#region

using Domain.Linux;
using EF.Toolkit;
using PrineMex.IDL.Base;
using System.Collections.Generic;

#endregion

public interface ILinuxVolumeRepository : ILinuxBaseRepository<LinuxVolume>
{
	IList<LinuxVolume> GetByAssetId(int assetId, IDbContext context);
}
