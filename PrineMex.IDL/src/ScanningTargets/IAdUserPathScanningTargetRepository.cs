/*
 * Adds an existence check for AD user-path scanning targets, matched by server, scan target and
 * NetBIOS domain.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
	public interface IAdUserPathScanningTargetRepository : IScanningTargetRepository<AdUserPathScanningTarget>
	{
		bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, IDbContext context);
	}
}
