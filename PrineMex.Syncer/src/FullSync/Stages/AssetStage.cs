/*
 * Full-sync stage for Asset data, built like the other stages. Asset entity definitions feed an
 * entity service, root entities come out in its order, and each entity becomes a SyncAsset gRPC
 * request.
 */
using System.Collections.Generic;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.GrpcSender;

namespace PrineMex.Syncer.FullSync.Stages
{
  internal class AssetStage : BaseStage<SyncAsset.SyncAssetClient>
  {
    public AssetStage(IEntityServiceFactory entityServiceFactory, LimitCalculator strategyResolver,
      IGrpcSender<SyncAsset.SyncAssetClient> grpcSender) :
      base(entityServiceFactory.Create(AssetFileLoader.LoadFile()), strategyResolver, grpcSender)
    {
    }

    public override string Context => "Asset";

    protected override IEnumerable<string> GetRootEntitiesNameInOrder()
    {
      // The order comes entirely from the loaded definitions; the stage adds no sorting or
      // filtering.
      return EntityService.GetRootEntitiesName();
    }

    protected override object ParseEntity(object entity, string entityName, string installKey, string clientKey,
      GrpcHeadersData headersData = null)
    {
      return AssetMapper.DynamicToEntityRequest(entity, entityName, installKey, clientKey, headersData);
    }
  }
}
