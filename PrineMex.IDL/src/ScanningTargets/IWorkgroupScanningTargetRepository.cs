/*
 * Adds a lookup of one workgroup scanning target by workgroup and server name.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
	public interface IWorkgroupScanningTargetRepository : IScanningTargetRepository<WorkgroupScanningTarget>
	{
		WorkgroupScanningTarget FindBy(string workgroup, string servername, IDbContext context);
	}
}
