/*
 * Decides from two version strings whether the client needs an update, and saves an installer
 * stream through IFileSystem.
 */
using Ralvorix.Echo.Shared.Tools;
using System.IO;

namespace Ralvorix.Echo.Client.IBL
{
	public interface IUpdateHelper
	{
		bool ClientNeedsUpdate(string dalteLorVersion, string version);
		bool SaveInstaller(MemoryStream dalteLorInstaller, IFileSystem fileSystem);
	}
}
