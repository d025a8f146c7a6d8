using System;
// using Asset.GRPC; (no file holds this name)
// using AssetCommon.GRPC; (no file holds this name)
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
// using Ralvorix.Model.Asset.FilterSet; (no file holds this name)
// using Ralvorix.Model.AssetCommon.FilterSet; (no file holds this name)
// using Ralvorix.Model.AsServer.ServerData; (no file holds this name)
// using Ralvorix.Model.AsServer.Snmp; (no file holds this name)
// using Ralvorix.Model.Cache; (no file holds this name)
using Ralvorix.Model.Scanning;
// using PrineMex.Syncer.Managers; (no file holds this name)
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Google.Protobuf.WellKnownTypes;
// using AbstractSubject = Ralvorix.Model.Asset.FilterSet.AbstractSubject; (no file holds this name)
// using AbstractTargetSubject = Ralvorix.Model.Asset.FilterSet.AbstractTargetSubject; (no file holds this name)
// using Application = AssetCommon.GRPC.Application; (no file holds this name)
// using CustomField = Ralvorix.Model.Asset.FilterSet.CustomField; (no file holds this name)
// using Field = Ralvorix.Model.AssetCommon.FilterSet.Field; (no file holds this name)
// using FieldAccessModifier = Ralvorix.Model.AssetCommon.FilterSet.FieldAccessModifier; (no file holds this name)
// using FilterPreset = Ralvorix.Model.Asset.FilterSet.FilterPreset; (no file holds this name)
// using FilterSet = Ralvorix.Model.Asset.FilterSet.FilterSet; (no file holds this name)
// using FilterSetQuery = Ralvorix.Model.Asset.FilterSet.FilterSetQuery; (no file holds this name)
// using FilterState = Ralvorix.Model.AssetCommon.FilterSet.FilterState; (no file holds this name)
// using HardDrive = Asset.GRPC.HardDrive; (no file holds this name)
// using HarddiskMonitoring = Asset.GRPC.HarddiskMonitoring; (no file holds this name)
// using HyperVGuest = Asset.GRPC.HyperVGuest; (no file holds this name)
using HyperVGuestNetwork = Ralvorix.Asset.GRPC.HyperVGuestNetwork;
// using LaunchPoint = Asset.GRPC.LaunchPoint; (no file holds this name)
// using Misc = Ralvorix.Asset.GRPC.Misc; (no file holds this name)
// using Monitor = Asset.GRPC.Monitor; (no file holds this name)
// using NetworkConnection = Asset.GRPC.NetworkConnection; (no file holds this name)
using NullableString = Ralvorix.Stream.GRPC.NullableString;
// using OperatingSystem = Asset.GRPC.OperatingSystem; (no file holds this name)
// using Orchestration = Ralvorix.Asset.GRPC.Orchestration; (no file holds this name)
// using PatchManagement = Ralvorix.Asset.GRPC.PatchManagement; (no file holds this name)
// using Permission = Asset.GRPC.Permission; (no file holds this name)
// using Policy = Ralvorix.Model.Asset.Policy; (no file holds this name)
// using Rack = Asset.GRPC.Rack; (no file holds this name)
// using Right = Ralvorix.Model.AssetCommon.Right; (no file holds this name)
// using Role = Ralvorix.Model.AssetCommon.FilterSet.Role; (no file holds this name)
// using SamMasterList = Ralvorix.Asset.GRPC.SamMasterList; (no file holds this name)
// using SensorList = Ralvorix.Asset.GRPC.SensorList; (no file holds this name)
// using Share = Asset.GRPC.Share; (no file holds this name)
// using Software = Asset.GRPC.Software; (no file holds this name)
// using SoftwareProductName = Ralvorix.Asset.GRPC.SoftwareProductName; (no file holds this name)
// using Tag = Asset.GRPC.Tag; (no file holds this name)
using User = Ralvorix.Asset.GRPC.User;
// using WindowsUpdate = Ralvorix.Asset.GRPC.WindowsUpdate; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region to asset

        /// <summary>
        /// Builds a typed guest from a loosely typed record. Each field is set only when the record
        /// carries it, so an absent field stays null in the message rather than taking a default
        /// value; this keeps "not reported" distinct from "empty".
        /// </summary>
        private static Ralvorix.Asset.GRPC.HyperVGuest DynamicToHyperVGuest(dynamic entity, string installKey)
        {
            // Every field follows the same rule: CheckFieldExists decides presence, and only then
            // is the value read from the dynamic member, so a missing member is never accessed.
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
            // The host key is built only when the record names its server; without serverAssetId
            // the message carries no ServerAssetKey at all.
            if (TypesMapper.CheckFieldExists(entity, "serverAssetId"))
            {
                // assetCloudId is optional. When it is absent, null is passed as the cloud id and
                // the key is built from the server id and installKey alone.
                var parentKey = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;

                // serverAssetId is turned to a string first, so a numeric id and its text form
                // give the same key. The "Asset" kind together with installKey scopes the key to
                // this installation's assets.
                hyperVGuest.ServerAssetKey = new NullableString()
                {
                    Data = KeyMapper.BuildKey(entity.serverAssetId.ToString(), "Asset", installKey, cloudId: parentKey)
                };
            }
            // The result may have every field null if the record carried none of the names checked
            // above.
            return hyperVGuest;
        }

        #endregion
    }
}
