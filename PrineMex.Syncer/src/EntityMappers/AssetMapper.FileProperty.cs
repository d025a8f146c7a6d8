/*
 * Turns a dynamically typed record into a gRPC FileProperty message for the sync stream. Each
 * field is first checked with TypesMapper.CheckFieldExists, then read with a type-specific getter
 * and wrapped in a nullable wrapper message. A field missing from the record leaves that message
 * property null, so the receiver can tell an absent field from one that is present. Text fields
 * use GetStringProperty, the found flag reads as Boolean, the size reads as float?, and the four
 * date fields go through GetDateTimeProperty into string wrappers.
 */
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Ralvorix.Model.User;
using Ralvorix.Sync.GRPC;
using Ralvorix.Asset.GRPC;
using SqlKata;
using System;
using System.Linq.Expressions;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{

    public static partial class AssetMapper
    {
        #region ToSync
        /// <summary>
        /// Builds the message from whatever subset of fields the entity carries, so an entity with
        /// no matching fields yields a FileProperty whose properties are all null.
        /// </summary>
        private static FileProperty DynamicToFileProperty(dynamic entity)
        {
            // nameof on a dynamic member only produces the literal name, such as "filePropertyId",
            // without touching the entity at run time. A missing member therefore cannot throw
            // here, and the existence check decides.
            return new()
            {
                FilePropertyId = TypesMapper.CheckFieldExists(entity, nameof(entity.filePropertyId)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.filePropertyId))

                } : null,
                Found = TypesMapper.CheckFieldExists(entity, nameof(entity.found)) ? new NullableBool()
                {
                    Data = TypesMapper.GetDefaultProperty<Boolean>(entity, nameof(entity.found))

                } : null,
                FilePathfull = TypesMapper.CheckFieldExists(entity, nameof(entity.filePathfull)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.filePathfull))

                } : null,
                FileVersion = TypesMapper.CheckFieldExists(entity, nameof(entity.fileVersion)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.fileVersion))

                } : null,
                CompanyName = TypesMapper.CheckFieldExists(entity, nameof(entity.companyName)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.companyName))

                } : null,
                FileSize = TypesMapper.CheckFieldExists(entity, nameof(entity.fileSize)) ? new NullableFloat()
                {
                    Data = TypesMapper.GetDefaultProperty<float?>(entity, nameof(entity.fileSize))

                } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastChanged))

                } : null,
                CreationDate = TypesMapper.CheckFieldExists(entity, nameof(entity.creationDate)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.creationDate))

                } : null,
                LastAccessed = TypesMapper.CheckFieldExists(entity, nameof(entity.lastAccessed)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastAccessed))

                } : null,
                LastModified = TypesMapper.CheckFieldExists(entity, nameof(entity.lastModified)) ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastModified))

                } : null
            };
        }
        #endregion

    }
}
