using Microsoft.Win32;
using System.Security.Principal;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Keeps a hash and the asset state in the registry. Each value has a matching read and write
    /// call.
    /// </summary>
    public interface IRegistryManager
    {
        string GetRegistryHash();

        void SetRegistryHash(string hash);

        string GetAssetStateFromRegistry();

        void WriteAssetStateToRegistry(string assetState);

        bool EnableTls();

        bool GetTlsResult(string path);

        /// <summary>The installation was set up by the smart installer (its custom group name is in the registry).</summary>
        bool IsSmartInstall();

        /// <summary>The smart installation includes the web console (its IIS site id is in the registry).</summary>
        bool IsSmartInstallWithWebsite();
    }
}
