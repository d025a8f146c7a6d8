/*
 * Converts a dynamically typed entity into a HyperVGuest gRPC message, tagged for the asset side
 * of the sync. Each optional field goes through a CheckFieldExists guard: a present field is read
 * with the TypesMapper getter for its type and wrapped in a nullable message, while an absent
 * field stays null. The link to the host server is set only when the entity carries serverAssetId,
 * and is turned into a key by KeyMapper.
 */
using System;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Scanning;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Google.Protobuf.WellKnownTypes;
using HyperVGuestNetwork = Ralvorix.Asset.GRPC.HyperVGuestNetwork;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using User = Ralvorix.Asset.GRPC.User;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region to asset

        /// <summary>
        /// installKey is used only when building the server asset key; it is not read for any other
        /// field.
        /// </summary>
        private static Ralvorix.Asset.GRPC.HyperVGuest DynamicToHyperVGuest(dynamic entity, string installKey)
        {
            // A null wrapper means the field was missing from the entity, which differs from a
            // wrapper that holds an empty value. LastChanged goes through the date-time getter but
            // is stored as a string, and the network list is converted by
            // DynamicToHyperVGuestNetworkList.
            var hyperVGuest = new Ralvorix.Asset.GRPC.HyperVGuest()
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                } : null,
                EnabledState = TypesMapper.CheckFieldExists(entity, "enabledState") ? new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.enabledState, "enabledState")
                } : null,
                HealthState = TypesMapper.CheckFieldExists(entity, "healthState") ? new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.healthState, "healthState")
                } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                } : null,
                Memory = TypesMapper.CheckFieldExists(entity, "memory") ? new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.memory, "memory")
                } : null,
                InstanceId = TypesMapper.CheckFieldExists(entity, "instanceId") ? new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.instanceId, "instanceId")
                } : null,
                HyperVGuestNetworks = TypesMapper.CheckFieldExists(entity, "hyperVGuestNetworks") ? new NullableHyperVGuestNetworkList()
                {
                    Data = DynamicToHyperVGuestNetworkList(entity.hyperVGuestNetworks)
                } : null,
            };
            // Without serverAssetId, ServerAssetKey is left unset rather than built from an empty
            // id.
            if (TypesMapper.CheckFieldExists(entity, "serverAssetId"))
            {
                // When assetCloudId is absent, null is passed as cloudId.
                var parentKey = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;

                hyperVGuest.ServerAssetKey = new NullableString()
                {
                    Data = KeyMapper.BuildKey(entity.serverAssetId.ToString(), "Asset", installKey, cloudId: parentKey)
                };
            }
            return hyperVGuest;
        }

        #endregion
    }
}
