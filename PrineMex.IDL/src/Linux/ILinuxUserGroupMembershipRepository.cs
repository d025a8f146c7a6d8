/*
 * Extends the Linux base repository for user group memberships with a list lookup per asset id;
 * its disableTracking flag defaults to false when a caller omits it.
 */
namespace PrineMex.IDL.Linux;

#region

using Domain.Linux;
using EF.Toolkit;
using PrineMex.IDL.Base;
using System.Collections.Generic;

#endregion

public interface ILinuxUserGroupMembershipRepository : ILinuxBaseRepository<LinuxUserGroupMembership>
{
	List<LinuxUserGroupMembership> GetByAssetId(int assetId, IDbContext context, bool disableTracking = false);
}
