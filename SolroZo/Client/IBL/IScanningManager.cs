/*
 * Contract that runs a scan from client app settings and INI settings, with the INI file manager
 * passed in, returning IComputerScanResult.
 */
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Scanning;

namespace Ralvorix.Echo.Client.IBL
{
	public interface IScanningManager
	{
		IComputerScanResult ExecuteScan(IAppSettingsClient appSettings, EchoIniInfo iniSettings, IIniFileManager iniFileManager);
	}
}
