/*
 * Full-sync stage for user data. Definitions come from the user file, but entities are mapped by
 * AssetMapper and sent through the SyncAsset gRPC client.
 */
using System.Collections.Generic;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.User;
using PrineMex.Syncer.EntityMappers;
using PrineMex.Syncer.Entities;
using PrineMex.Syncer.Entities.LimitStrategy;
using PrineMex.Syncer.GrpcSender;

namespace PrineMex.Syncer.FullSync.Stages
{
  internal class UserStage : BaseStage<SyncAsset.SyncAssetClient>
  {
    public UserStage(IEntityServiceFactory entityServiceFactory, LimitCalculator strategyResolver,
      IGrpcSender<SyncAsset.SyncAssetClient> grpcSender) :
      base(entityServiceFactory.Create(UserFileLoader.LoadFile()), strategyResolver, grpcSender)
    {
    }

    /// <summary>
    /// Reports the same Context value as AssetStage, so the two stages share this label.
    /// </summary>
    public override string Context => "Asset";

    protected override IEnumerable<string> GetRootEntitiesNameInOrder()
    {
      return EntityService.GetRootEntitiesName();
    }

    protected override object ParseEntity(object entity, string entityName, string installKey, string clientKey,
      GrpcHeadersData headersData = null)
    {
      // User entities go through the asset mapper together with installKey, clientKey and the
      // headers.
      return AssetMapper.DynamicToEntityRequest(entity, entityName, installKey, clientKey, headersData);
    }
  }
}
