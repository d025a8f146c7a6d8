// Description:
// Covers the methods/functions for acquiring an authorization (JWT) token.

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.Domain.Lec;

/// <summary>
/// Keeps the machine-to-machine token stored in the cloud configuration current.
/// </summary>
public interface ILecAuthenticationManager
{
    /// <summary>
    /// Gets a M2M token from AzureAD and saves it to the cloud configuration.
    /// </summary>
    void ProcessM2MToken(CloudConfiguration cloudConfig);

    /// <summary>
    /// Refreshes the stored token only when it is no longer valid.
    /// </summary>
    void CheckValidTokenAndUpdate(CloudConfiguration cloudConfig);
}
