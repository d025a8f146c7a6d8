
/*
 * Contract for reading a computer scan; each call returns an IComputerScan.
 */
namespace Ralvorix.Echo.Client.IBL
{
	public interface IComputerScanReader
	{
		IComputerScan ScanComputer();
	}
}
