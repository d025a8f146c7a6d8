namespace PrineMex.LECServiceAgent.BL.Factories;

using System;
using PrineMex.Domain.Lec;
using PrineMex.Syncer.Configuration;

/// <summary>
/// Makes the Syncer's configuration of one sync for the linked installation (for the initial push and regular sync
/// managers).
/// </summary>
public interface ISyncConfigurationFactory
{
    SyncConfiguration GetSyncConfiguration(CloudConfiguration cloudConfiguration, Guid? syncId = null);

    SyncConfiguration GetSyncConfiguration(CloudConfiguration cloudConfiguration, string connectionString, Guid? syncId = null);
}
