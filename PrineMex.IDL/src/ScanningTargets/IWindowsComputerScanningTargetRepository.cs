/*
 * Adds an existence check for Windows computer targets, keyed like the AD user-path check plus an
 * integer scan type.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
	public interface IWindowsComputerScanningTargetRepository : IScanningTargetRepository<WindowsComputerBaseScanningTarget>
	{
		bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, int scanType, IDbContext context);
	}
}
