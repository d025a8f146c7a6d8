/*
 * Extends the generic scanning-target repository for Azure AD targets with a lookup by integer
 * target id.
 */
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.IDL.AzureAd
{
	public interface IAzureAdScanningTargetRepository : IScanningTargetRepository<AzureAdScanningTarget>
	{
		AzureAdScanningTarget GetByTargetId(int targetId, EF.Toolkit.IDbContext context);
	}
}
