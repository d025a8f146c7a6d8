/*
 * Server-side settings that supply a root path and build installer, scan and config paths from a
 * version or relay and asset keys.
 */
using System;

namespace Ralvorix.Echo.Server.Domain
{
	public interface IAppSettings
	{
		string RootPath
		{
			get;
		}

		string InstallerFileName
		{
			get;
		}

		string GetInstallerPath(string version);
		string GetScanPath(Guid relayKey, Guid assetId);
		string GetConfigPath(Guid relayKey);
	}
}
