/*
 * Converts a dynamic entity into a gRPC IntuneDeviceApplication message for the static partial
 * AssetMapper. Each property is filled only when the entity has the matching camelCase key;
 * otherwise it stays null, so an absent key stays distinct from an empty value. Text values are
 * wrapped in NullableString and the device count in NullableInt64.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Google.Protobuf.Collections;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
	public static partial class AssetMapper
	{
            /// <summary>
            /// Each member such as entity.displayName is read only after CheckFieldExists succeeds
            /// for the same key, which avoids a runtime binder error on a missing member.
            /// </summary>
            private static IntuneDeviceApplication DynamicToDeprecatedIntuneDeviceApplication(dynamic entity)
            {
                // The long cast on deviceCount is resolved at run time, so a value that cannot
                // convert to long throws instead of leaving the field null.
                return new IntuneDeviceApplication
                {
                    IntuneDeviceApplicationId = !TypesMapper.CheckFieldExists(entity, "intuneDeviceApplicationId") ? null : new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.intuneDeviceApplicationId, "intuneDeviceApplicationId") },
                    IntuneApplicationId = !TypesMapper.CheckFieldExists(entity, "intuneApplicationId") ? null : new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.intuneApplicationId, "intuneApplicationId") },
                    IntuneId = !TypesMapper.CheckFieldExists(entity, "intuneId") ? null : new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.intuneId, "intuneId") },
                    DisplayName = !TypesMapper.CheckFieldExists(entity, "displayName") ? null : new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.displayName, "displayName") },
                    Version = !TypesMapper.CheckFieldExists(entity, "version") ? null : new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") },
                    SizeInByte = !TypesMapper.CheckFieldExists(entity, "sizeInByte") ? null : new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.sizeInByte, "sizeInByte") },
                    DeviceCount = !TypesMapper.CheckFieldExists(entity, "deviceCount") ? null : new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.deviceCount, "deviceCount") }
                };
            }
        }
}
