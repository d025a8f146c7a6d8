// Description:
// Covers the workflows that takes care of unlinking a Lec Cloud Installation..

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

/// <summary>
/// Removes the cloud link for one server.
/// </summary>
public interface ICloudUnlinkingManager
{
    /// <summary>
    /// Nullifies the Cloud properties on the LSSite table so that the local installation will no longer "connect" to the cloud installation on start-up
    /// </summary>
    bool Unlink(string serverName);
}
