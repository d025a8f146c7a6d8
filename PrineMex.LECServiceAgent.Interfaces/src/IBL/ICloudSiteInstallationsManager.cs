namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.Domain.Lec;

/// <summary>
/// Pushes site installation data for every cloud installation, not just this one.
/// </summary>
public interface ICloudSiteInstallationsManager
{
    /// <summary>
    /// Updates the site installations of all cloud installations on the cloud
    /// </summary>
    void UpdateSiteInstallations(CloudConfiguration cloudConfig);
}
