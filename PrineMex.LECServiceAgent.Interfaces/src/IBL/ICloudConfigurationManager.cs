// Description:
// Covers the workflow to create, update and remove the Cloud Configuration.

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Collections.Generic;

using EF.Toolkit;

using PrineMex.Domain.Lec;

/// <summary>
/// Local store of the cloud configuration; GetCloudConfiguration returns null when none is saved.
/// </summary>
public interface ICloudConfigurationManager
{
    /// <summary>
    /// Writes several properties in one go through the given context, so they share that context's
    /// unit of work.
    /// </summary>
    void UpdateMultipleConfigProperties(CloudConfiguration cloudConfig, Dictionary<string, object> properties, IDbContext context);
    bool IsCloudConnectionEstablished();
    CloudConfiguration? GetCloudConfiguration();
}
