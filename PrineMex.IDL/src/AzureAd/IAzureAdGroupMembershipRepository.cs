/*
 * Declares the store for Azure AD group memberships: the shared repository contract plus one void
 * removal scoped to a container id.
 */
using System;

using PrineMex.Domain.AzureAd;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AzureAd
{
	[CLSCompliant(false)]
	public interface IAzureAdGroupMembershipRepository : IRepositoryBase<AzureAdGroupMembership>
	{
		void RemoveMismatches(int containerId, EF.Toolkit.IDbContext context);

	}
}
