/*
 * Builds a gRPC MappedDrive message from a dynamic entity, wrapping five of its fields as nullable
 * strings.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Assets = Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so members such as entity.userName bind only at runtime, and each
        /// one is read only after CheckFieldExists confirms it is present.
        /// </summary>
        private static Assets.MappedDrive DynamicToMappedDrive(dynamic entity)
        {
			// A field the entity lacks leaves that message field null rather than an empty
			// NullableString, keeping "absent" distinct from "empty". lastChanged goes through the
			// date-time getter, and its result is cast to string.
			Assets.MappedDrive MappedDrive =  new() { MappedDriveId = TypesMapper.CheckFieldExists(entity, "mappedDriveId") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.mappedDriveId, "mappedDriveId")) } : null, UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.userName, "userName")) } : null, DriveLetter = TypesMapper.CheckFieldExists(entity, "driveLetter") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.driveLetter, "driveLetter")) } : null, RemotePath = TypesMapper.CheckFieldExists(entity, "remotePath") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.remotePath, "remotePath")) } : null, LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = ((string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")) } : null };

            return MappedDrive;
        }
    }
}
