/*
 * Full-sync stage for AssetCommon data. It loads the AssetCommon entity definitions into an entity
 * service and yields root entities in that service's order. Each entity is then mapped to a
 * request for the SyncAssetCommon gRPC client.
 */
using System.Collections.Generic;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.AssetCommon;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.GrpcSender;

namespace PrineMex.Syncer.FullSync.Stages
{
  internal class AssetCommonStage : BaseStage<SyncAssetCommon.SyncAssetCommonClient>
  {
    public AssetCommonStage(IEntityServiceFactory entityServiceFactory, LimitCalculator strategyResolver,
      IGrpcSender<SyncAssetCommon.SyncAssetCommonClient> grpcSender) :
      base(entityServiceFactory.Create(AssetCommonFileLoader.LoadFile()), strategyResolver, grpcSender)
    {
    }

    public override string Context => "AssetCommon";

    protected override IEnumerable<string> GetRootEntitiesNameInOrder()
    {
      return EntityService.GetRootEntitiesName();
    }

    protected override object ParseEntity(object entity, string entityName, string installKey, string clientKey,
      GrpcHeadersData headersData = null)
    {
      // Both installKey and clientKey go to the mapper, along with the optional headers, which
      // default to null.
      return
        AssetCommonMapper.DynamicToEntityRequest(entity, entityName, installKey, clientKey, headersData);
    }
  }
}
