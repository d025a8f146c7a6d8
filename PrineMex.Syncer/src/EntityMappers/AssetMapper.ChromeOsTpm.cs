/*
 * Builds a gRPC ChromeOsTpm message from a dynamic entity, as one piece of the partial AssetMapper
 * class. Each of eight string fields is copied only when the entity has it, and each copy is
 * wrapped in a NullableString. Fields the entity lacks stay null, so the message can tell a
 * missing field apart from one that is present.
 */
using System.Collections.Concurrent;
using Grpc.Net.Client;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.MasterData;
using Ralvorix.Model.Scanning;
using Ralvorix.Model.User;
using Ralvorix.Stream.GRPC;
using Google.Protobuf;

using Polly;
using SqlKata.Compilers;


namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{

    /// <summary>
    /// The entity is dynamic, so member access such as entity.family is resolved at runtime;
    /// CheckFieldExists runs first so that an absent field is not read.
    /// </summary>
    private static Ralvorix.Asset.GRPC.ChromeOsTpm DynamicToChromeOsTpm(dynamic entity)
    {
        // Every field follows the same rule. For example, an entity with only "family" yields a
        // message with Family set and the other seven fields null. LastChanged is copied as a
        // string like the rest.
        return new Ralvorix.Asset.GRPC.ChromeOsTpm()
        {
            ChromeOsTpmId = TypesMapper.CheckFieldExists(entity, "chromeOsTpmId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.chromeOsTpmId, "chromeOsTpmId") } : null,
            Family = TypesMapper.CheckFieldExists(entity, "family") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.family, "family") } : null,
            FirmwareVersion = TypesMapper.CheckFieldExists(entity, "firmwareVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.firmwareVersion, "firmwareVersion") } : null,
            ManufacturerCode = TypesMapper.CheckFieldExists(entity, "manufacturerCode") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.manufacturerCode, "manufacturerCode") } : null,
            SpecLevel = TypesMapper.CheckFieldExists(entity, "specLevel") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.specLevel, "specLevel") } : null,
            ModelNumber = TypesMapper.CheckFieldExists(entity, "modelNumber") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.modelNumber, "modelNumber") } : null,

            VendorSpecific = TypesMapper.CheckFieldExists(entity, "vendorSpecific") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.vendorSpecific, "vendorSpecific") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null,
        };
    }
}
