/*
 * Converts a loosely typed entity, read through dynamic access, into a gRPC HyperVGuest message.
 * Each source field is copied only when it is present, using the TypesMapper converters, and the
 * nested network list is handed to the network-list mapper. Cross-reference keys are then built
 * with KeyMapper from the copied ids and the install key.
 */
using System;
using Ralvorix.Model.Asset;
using Ralvorix.Asset.GRPC;
using Ralvorix.Sync.GRPC;
using Ralvorix.Model.Configuration;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.Model.Scanning;
using Google.Protobuf;
using Google.Protobuf.Collections;
using J = Newtonsoft.Json.Linq;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.AsServer;
using Ralvorix.Model;


namespace PrineMex.Syncer.EntityMappers
{
	public static partial class AssetMapper
	{
		/// <summary>
		/// The installKey is not stored on the message itself; it is only passed into every key
		/// built at the end.
		/// </summary>
		private static Ralvorix.Asset.GRPC.HyperVGuest DynamicToDeprecatedHyperVGuest(Object entity, String installKey){
			Ralvorix.Asset.GRPC.HyperVGuest entityGRPC = new Ralvorix.Asset.GRPC.HyperVGuest();

			// Every field follows the same pattern. An absent field leaves the message field
			// unset, which differs from a present field whose converted Data is null.
			if(TypesMapper.CheckFieldExists((dynamic) entity, "hyperVGuestId"))
			{
				entityGRPC.HyperVGuestId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).hyperVGuestId, "hyperVGuestId") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "assetId"))
			{
				entityGRPC.AssetId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).assetId, "assetId") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "guestAssetId"))
			{
				entityGRPC.GuestAssetId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).guestAssetId, "guestAssetId") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "name"))
			{
				entityGRPC.Name = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).name, "name") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "enabledState"))
			{
				entityGRPC.EnabledState = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).enabledState, "enabledState") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "healthState"))
			{
				entityGRPC.HealthState = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).healthState, "healthState") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "lastChanged"))
			{
				// The value is converted as a date-time, but the result is stored in a string
				// wrapper rather than a timestamp type.
				entityGRPC.LastChanged = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(((dynamic) entity).lastChanged, "lastChanged") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "memory"))
			{
				// Memory goes through the default converter into an Int64 wrapper, unlike the
				// other scalar fields, which use the string converter.
				entityGRPC.Memory = new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(((dynamic) entity).memory, "memory") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "instanceId"))
			{
				entityGRPC.InstanceId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(((dynamic) entity).instanceId, "instanceId") };
			}
			if(TypesMapper.CheckFieldExists((dynamic) entity, "hyperVGuestNetworks"))
			{
				// The nested list is converted by DynamicToDeprecatedHyperVGuestNetworkList and
				// wrapped, so an absent list stays unset.
				entityGRPC.HyperVGuestNetworks = new Ralvorix.Asset.GRPC.NullableHyperVGuestNetworkList { Data = DynamicToDeprecatedHyperVGuestNetworkList(((dynamic) entity).hyperVGuestNetworks) };
			}
			var mappedObject = entityGRPC;
			// The guest's own key uses the "HyperVGuest" label and passes null for the cloud id
			// and for the preceding argument.
			mappedObject.HyperVGuestKey = new Ralvorix.Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(mappedObject.HyperVGuestId.Data, "HyperVGuest", installKey, null, cloudId: null) };
			// The wrapper is null only when assetId was absent from the entity. A present assetId
			// whose Data is null still gets a key built.
			if (mappedObject.AssetId != null)
			{
				// The cloud id is optional and falls back to null when the entity has no
				// assetCloudId field.
				var cloudIdOfAsset = TypesMapper.CheckFieldExists((dynamic)entity, "assetCloudId") ? ((dynamic)entity).assetCloudId : null;
				mappedObject.AssetKey = new Ralvorix.Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(mappedObject.AssetId.Data, "Asset", installKey, cloudId: cloudIdOfAsset) };
			}
			if (mappedObject.GuestAssetId != null)
			{
				var cloudIdOfGuestAsset = TypesMapper.CheckFieldExists((dynamic)entity, "guestAssetCloudId") ? ((dynamic)entity).guestAssetCloudId : null;
				// The guest asset key also uses the "Asset" label, so it points to an asset record
				// just as AssetKey does.
				mappedObject.GuestAssetKey = new Ralvorix.Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(mappedObject.GuestAssetId.Data, "Asset", installKey, cloudId: cloudIdOfGuestAsset) };
			}

			return mappedObject;
		}
	}
}
