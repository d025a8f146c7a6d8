/*
 * Builds an SccmServer message from a dynamic entity. Each field present on the entity is
 * converted through TypesMapper and wrapped in a Nullable wrapper, while an absent field stays
 * null so callers can tell missing from empty. Sites are converted by DynamicToSccmSiteList with
 * the same installKey. Keys are computed only after the fields are filled, since they come from
 * the mapped IDs.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// installKey is passed to every key built here, including the nested site list, so all of them
    /// are scoped to the same install.
    /// </summary>
    private static SccmServer DynamicToRootSccmServer(dynamic entity, string installKey)
    {
        var sccmServer = new SccmServer
        {
            SccmServerId = TypesMapper.CheckFieldExists(entity, "sccmServerId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sccmServerId, "sccmServerId") }
                : null,
            AssetId = TypesMapper.CheckFieldExists(entity, "assetId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.assetId, "assetId") }
                : null,
            LastScanDate = TypesMapper.CheckFieldExists(entity, "lastScanDate")
                ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanDate, "lastScanDate") }
                : null,
            Domain = TypesMapper.CheckFieldExists(entity, "domain")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.domain, "domain") }
                : null,
            ServerName = TypesMapper.CheckFieldExists(entity, "serverName")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.serverName, "serverName") }
                : null,
            SccmSites = TypesMapper.CheckFieldExists(entity, "sccmSites")
                ? new NullableSccmSiteList
                {
                    Data = DynamicToSccmSiteList(entity.sccmSites, installKey)
                }
                : null
        };

        // Calculate the key after all properties are set
        sccmServer.SccmServerKey = new NullableString
            { Data = KeyMapper.BuildKey(sccmServer.SccmServerId.Data, "SccmServer", installKey) };

        // An absent assetId leaves AssetKey null rather than building a key with no ID.
        if (sccmServer.AssetId != null)
        {
            // The cloud ID is passed as it is, without TypesMapper conversion, and becomes null
            // when the entity lacks it.
            var assetCloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId")
                ? entity.assetCloudId
                : null;

            sccmServer.AssetKey = new NullableString
            {
                Data = KeyMapper.BuildKey(sccmServer.AssetId.Data, "Asset", installKey,
                    cloudId: assetCloudId)
            };
        }

        return sccmServer;
    }
}
