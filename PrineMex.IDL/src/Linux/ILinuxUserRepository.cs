/*
 * Extends the Linux base repository for users with a list lookup per asset id; disableTracking
 * defaults to false when omitted.
 */
namespace PrineMex.IDL.Linux;

#region

using Domain.Linux;
using EF.Toolkit;
using PrineMex.IDL.Base;
using System.Collections.Generic;

#endregion

public interface ILinuxUserRepository : ILinuxBaseRepository<LinuxUser>
{
	List<LinuxUser> GetByAssetId(int assetId, IDbContext context, bool disableTracking = false);
}
