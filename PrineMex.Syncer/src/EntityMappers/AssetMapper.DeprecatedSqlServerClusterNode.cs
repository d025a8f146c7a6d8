using Ralvorix.Asset.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
///     Maps a DTO record to an asset object.
///     This should be kept in sync with the Assets declared in the Ralvorix.AssetData project.
/// </summary>
public static partial class AssetMapper
{
    /// <summary>
    /// Reads the record through dynamic, so member lookups bind at run time; the existence check
    /// must run before each access.
    /// </summary>
    private static Ralvorix.Asset.GRPC.SqlServerClusterNode DynamicToDeprecatedSqlServerClusterNode(dynamic entity)
    {
        // A field absent from the record leaves that property null rather than an empty
        // NullableString, so a missing id or name can be told apart from one present but empty.
        return new Ralvorix.Asset.GRPC.SqlServerClusterNode
        {
            SqlServerClusterNodeId = TypesMapper.CheckFieldExists(entity, "sqlServerClusterNodeId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sqlServerClusterNodeId, "sqlServerClusterNodeId") }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null
        };
    }
}
