/*
 * Builds a gRPC LinuxBios message from a loosely typed entity by copying nine string fields. For
 * each field, TypesMapper.CheckFieldExists first decides whether the entity has it. If it does,
 * the value read by TypesMapper.GetStringProperty is wrapped in a NullableString; if not, that
 * property is left null. The Stream alias picks the NullableString type from the
 * Ralvorix.Stream.GRPC namespace.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, each TypesMapper call here is bound at run time, and fields are
    /// looked up by their camelCase key strings.
    /// </summary>
    private static LinuxBios DynamicToLinuxBios(dynamic entity)
    {
        // A wrapper is made whenever the key exists, whatever value GetStringProperty returns, so
        // only a missing key gives null. For example, an entity holding just "vendor" yields a
        // message with Vendor set and the other eight properties null.
        return new LinuxBios
        {
            LinuxBiosId = TypesMapper.CheckFieldExists(entity, "linuxBiosId")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "linuxBiosId") }
                        : null,
            Version = TypesMapper.CheckFieldExists(entity, "version")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "version") }
                        : null,
            ReleaseDate = TypesMapper.CheckFieldExists(entity, "releaseDate")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "releaseDate") }
                        : null,
            Address = TypesMapper.CheckFieldExists(entity, "address")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "address") }
                        : null,
            Vendor = TypesMapper.CheckFieldExists(entity, "vendor")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "vendor") }
                        : null,
            RunTimeSize = TypesMapper.CheckFieldExists(entity, "runTimeSize")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "runTimeSize") }
                        : null,
            RomSize = TypesMapper.CheckFieldExists(entity, "romSize")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "romSize") }
                        : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "lastChanged") }
                        : null,
            ReleaseDateUtc = TypesMapper.CheckFieldExists(entity, "releaseDateUtc")
                        ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "releaseDateUtc") }
                        : null,
        };
    }
}
