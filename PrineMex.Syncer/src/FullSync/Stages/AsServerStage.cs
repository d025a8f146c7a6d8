/*
 * Full-sync stage for AsServer data. It loads the AsServer entity definitions into an entity
 * service and yields root entities in that service's order. Each entity is then mapped to a
 * SyncAsServerService gRPC request.
 */
using System.Collections.Generic;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.AsServer;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.GrpcSender;

namespace PrineMex.Syncer.FullSync.Stages
{
  internal class AsServerStage : BaseStage<SyncAsServerService.SyncAsServerServiceClient>
  {
    /// <summary>
    /// The definition file is read again on every construction, before the base constructor runs.
    /// </summary>
    public AsServerStage(IEntityServiceFactory entityServiceFactory, LimitCalculator strategyResolver,
      IGrpcSender<SyncAsServerService.SyncAsServerServiceClient> grpcSender) :
      base(entityServiceFactory.Create(AsServerFileLoader.LoadFile()), strategyResolver, grpcSender)
    {
    }

    public override string Context => "AsServer";

    protected override IEnumerable<string> GetRootEntitiesNameInOrder()
    {
      return EntityService.GetRootEntitiesName();
    }

    protected override object ParseEntity(object entity, string entityName, string installKey, string clientKey,
      GrpcHeadersData headersData = null)
    {
      // clientKey is accepted but not passed on; only installKey and the headers reach the mapper.
      return AsServerSyncMapper.DynamicToEntityRequest(entity, entityName, installKey, headersData);
    }
  }
}
