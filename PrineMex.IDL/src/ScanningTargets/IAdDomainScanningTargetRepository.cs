/*
 * Adds an existence check for AD domain scanning targets, matched by server, domain and NetBIOS
 * name.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
	public interface IAdDomainScanningTargetRepository : IScanningTargetRepository<AdDomainScanningTarget>
	{
		bool GetTargetExists(string serverName, string DomainName, string netbiosName, IDbContext context);
	}
}
