using Ralvorix.Echo.Client.Model;
using Ralvorix.Echo.Client.Scanning;

namespace Ralvorix.Echo.Client.IBL
{
	/// <summary>
	/// Produces one complete scan of the local computer.
	/// </summary>
	public interface IComputerScanReader
	{
		IComputerScan ScanComputer();
	}
}
