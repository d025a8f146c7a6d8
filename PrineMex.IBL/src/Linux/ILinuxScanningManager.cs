using System.Data;
using Rebex.Net;
using PrineMex.Domain.Scanning;

namespace PrineMex.IBL.Linux;

/// <summary>
/// SSH-based Linux scanning and its database save.
/// </summary>
public interface ILinuxScanningManager
{
	/// <summary>
	/// Performs a credential scan to the given SSH session.
	/// </summary>
	/// <param name="sudo">sudo string (used when not root)</param>
	/// <param name="ssh">SSH session</param>
	/// <param name="device">Target linux device. This asset can get modified inside this method</param>
	/// <param name="serverName">Name of the scanserver performing the scan (Optional)</param>
	/// <returns>ScanningAsset that was targeted</returns>
	ScanningAsset ProcessLinuxScan(string sudo, Ssh ssh, ScanningAsset device, string serverName = "");

	/// <summary>
	/// Saves the Linux info in db. (Linux specific). Will trim down strings to the maximum allowed length that was set in the options.
	/// </summary>
	/// <param name="myDevice">The device to retrieve the information from and save in db</param>
	/// <param name="sqlCon">Database-connection that will be used to save the linux specific info to</param>
	void SaveLinuxInfo(ScanningAsset myDevice, IDbConnection sqlCon);
}
