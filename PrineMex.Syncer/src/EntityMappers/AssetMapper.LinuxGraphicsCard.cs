/*
 * Converts a dynamically typed entity into a LinuxGraphicsCard gRPC message within the partial
 * AssetMapper. For each of eight string fields, TypesMapper first checks that the camel-case key
 * exists and only then reads it, so keys missing from the entity leave the matching message field
 * null.
 */
using System;
using System.Collections.Concurrent;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {


        /// <summary>
        /// Takes dynamic input, so the checks and reads happen at run time; an entity with none of
        /// the keys still yields a LinuxGraphicsCard with every field null.
        /// </summary>
        static LinuxGraphicsCard DynamicToLinuxGraphicsCard(dynamic entity)
        {
            var answer = new LinuxGraphicsCard();

            // A key that exists is always wrapped, so a null wrapper means the key was missing,
            // not that its value was empty.
            answer.LinuxGraphicsCardId = !TypesMapper.CheckFieldExists(entity, "linuxGraphicsCardId") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "linuxGraphicsCardId")};

            answer.Name = !TypesMapper.CheckFieldExists(entity, "name") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "name")};

            answer.Manufacturer = !TypesMapper.CheckFieldExists(entity, "manufacturer") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "manufacturer")};

            answer.Type = !TypesMapper.CheckFieldExists(entity, "type") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "type")};

            answer.DeviceId = !TypesMapper.CheckFieldExists(entity, "deviceId") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "deviceId")};

            // The change time is copied as text and not parsed into a timestamp.
            answer.LastChanged = !TypesMapper.CheckFieldExists(entity, "lastChanged") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "lastChanged")};

            answer.SubSystemName = !TypesMapper.CheckFieldExists(entity, "subSystemName") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "subSystemName")};

            answer.SubSystemManufacturer = !TypesMapper.CheckFieldExists(entity, "subSystemManufacturer") ? null : new NullableString{ Data = TypesMapper.GetStringProperty(entity, "subSystemManufacturer")};

            return answer;
        }
    }
}
