/*
 * Converts a dynamically typed page-file record into a PageFile gRPC message. Each source field is
 * copied only when TypesMapper reports it present; an absent field leaves the matching wrapper
 * property null, so a receiver can tell a missing value from a default one. Strings go through
 * GetStringProperty, while booleans and floats go through GetDefaultProperty, and each result is
 * wrapped in a Nullable message. The aliases below pick which generated namespace supplies each
 * wrapper: strings come from the stream namespace and the other types from the asset namespace.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Google.Protobuf;
using Ralvorix.Stream.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using NullableInt = Ralvorix.Asset.GRPC.NullableInt;
using NameValueCollection = System.Collections.Specialized.NameValueCollection;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member names such as entity.maximumsize are bound at run time
        /// and must match both the source record and the string key passed beside them.
        /// </summary>
        private static PageFile DynamicToPageFile(dynamic entity)
        {
            // Each initializer evaluates only one branch of its conditional, so the dynamic member
            // access runs only after CheckFieldExists returns true. For example, an entity with
            // hidden set and no caption yields Hidden wrapped in a NullableBool and Caption left
            // null.
            PageFile pageFile = new PageFile
            {
                PageFileId = TypesMapper.CheckFieldExists(entity, "pageFileId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.pageFileId, "pageFileId") }
                    : null,
                Archive = TypesMapper.CheckFieldExists(entity, "archive")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.archive, "archive") }
                    : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.caption, "caption") }
                    : null,
                CreationDate = TypesMapper.CheckFieldExists(entity, "creationDate")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.creationDate, "creationDate") }
                    : null,
                FileSize = TypesMapper.CheckFieldExists(entity, "fileSize")
                    ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.fileSize, "fileSize") }
                    : null,
                Hidden = TypesMapper.CheckFieldExists(entity, "hidden")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.hidden, "hidden") }
                    : null,
                InitialSize = TypesMapper.CheckFieldExists(entity, "initialSize")
                    ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.initialSize, "initialSize") }
                    : null,
                InstallDate = TypesMapper.CheckFieldExists(entity, "installDate")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.installDate, "installDate") }
                    : null,
                Maximumsize = TypesMapper.CheckFieldExists(entity, "maximumsize")
                    ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.maximumsize, "maximumsize") }
                    : null,
                Path = TypesMapper.CheckFieldExists(entity, "path")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.path, "path") }
                    : null,
                Readable = TypesMapper.CheckFieldExists(entity, "readable")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.readable, "readable") }
                    : null,
                System = TypesMapper.CheckFieldExists(entity, "system")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.system, "system") }
                    : null,
                Writeable = TypesMapper.CheckFieldExists(entity, "writeable")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.writeable, "writeable") }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                    : null
            };

            // Fields the entity lacked remain null in the returned message rather than holding
            // zero, false or empty values.
            return pageFile;
        }
    }
}
