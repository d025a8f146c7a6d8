/*
 * Builds a MacDiscBurning gRPC message from a dynamic entity, one field per camel-cased key. Every
 * field is guarded by TypesMapper.CheckFieldExists: a present key becomes a NullableString or
 * NullableBool wrapper, and a missing key leaves the field null. Values are read through
 * TypesMapper helpers chosen per field: GetStringProperty for text, GetDefaultProperty for the two
 * flags and media, and GetDateTimeProperty for lastChanged.
 */
using Google.Protobuf;
using Ralvorix.Asset.GRPC;
using Newtonsoft.Json;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, each member such as entity.name is bound at runtime. The
        /// conditional operator reads that member only when CheckFieldExists returns true for the
        /// same key, so an absent key never reaches the member access. Each helper call also
        /// receives the key name as its second argument.
        /// </summary>
        private static MacDiscBurning DynamicToMacDiscBurning(dynamic entity)
        {
            // The string fields cast the helper result to string before assigning Data. Media is
            // the one string field filled from GetDefaultProperty rather than GetStringProperty,
            // and LastChanged stores the cast result of GetDateTimeProperty as a string.
            // BurnUnderrunProtection and ReadDvd assign the GetDefaultProperty result without a
            // cast, so converting it to the type of NullableBool.Data happens at runtime.
            var macDiscBurning = new MacDiscBurning
            {
                MacDiscBurningId = TypesMapper.CheckFieldExists(entity, "macDiscBurningId")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.macDiscBurningId, "macDiscBurningId")
                    }
                    : null,
                Name = TypesMapper.CheckFieldExists(entity, "name")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.name, "name")
                    }
                    : null,
                Firmware = TypesMapper.CheckFieldExists(entity, "firmware")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.firmware, "firmware")
                    }
                    : null,
                InterConnect = TypesMapper.CheckFieldExists(entity, "interConnect")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.interConnect, "interConnect")
                    }
                    : null,
                BurnSupport = TypesMapper.CheckFieldExists(entity, "burnSupport")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.burnSupport, "burnSupport")
                    }
                    : null,
                BurnUnderrunProtection = TypesMapper.CheckFieldExists(entity, "burnUnderrunProtection")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.burnUnderrunProtection, "burnUnderrunProtection")
                    }
                    : null,
                Cache = TypesMapper.CheckFieldExists(entity, "cache")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.cache, "cache")
                    }
                    : null,
                CdWrite = TypesMapper.CheckFieldExists(entity, "cdWrite")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.cdWrite, "cdWrite")
                    }
                    : null,
                DvdWrite = TypesMapper.CheckFieldExists(entity, "dvdWrite")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.dvdWrite, "dvdWrite")
                    }
                    : null,
                Media = TypesMapper.CheckFieldExists(entity, "media")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetDefaultProperty(entity.media, "media")
                    }
                    : null,
                ReadDvd = TypesMapper.CheckFieldExists(entity, "readDvd")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.readDvd, "readDvd")
                    }
                    : null,
                WriteStrategies = TypesMapper.CheckFieldExists(entity, "writeStrategies")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.writeStrategies, "writeStrategies")
                    }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Ralvorix.Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                    }
                    : null,
            };

            // A field whose key was absent stays null instead of getting an empty wrapper. For
            // example, an entity with only name and readDvd yields a message with just Name and
            // ReadDvd set, so a receiver can tell a missing value from an empty one.
            return macDiscBurning;
        }
    }
}
