/*
 * Declares one asynchronous operation that processes changes for a sync configuration and returns
 * change-tracking records. Its inputs are the configuration, regular sync info, a gRPC channel, a
 * processing time and update sync settings.
 */
using Grpc.Net.Client;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.RegularSync.PendingChanges;
using PrineMex.Syncer.RegularSync.SendPolicies;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineMex.Syncer.RegularSync.Contexts;

internal interface IPolicyContextManager
{
    Task<IEnumerable<ChangeTrackingRecord>> ProcessChanges(SyncConfiguration syncConfiguration, RegularSyncInfo syncInfo, GrpcChannel channel, DateTime processTime, UpdateSyncConfiguration updateSyncConfiguration);
}
