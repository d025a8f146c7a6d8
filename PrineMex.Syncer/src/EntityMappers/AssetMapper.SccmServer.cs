/*
 * Converts a dynamic entity into an SccmServer message for the sync mapper, wrapping each copied
 * field in a nullable wrapper type, with the site list handed on to its own converter along with
 * the install key.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// A field is filled only when CheckFieldExists finds its key, so a missing key leaves that
    /// property null; the last scan date is wrapped in a NullableString like the text fields, and
    /// installKey is used only for the sites.
    /// </summary>
    private static SccmServer DynamicToSccmServer(dynamic entity, string installKey) => new()
    {
        LastScanDate = TypesMapper.CheckFieldExists(entity, "lastScanDate")
            ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastScanDate, "lastScanDate")
            } : null,
        Domain = TypesMapper.CheckFieldExists(entity, "domain")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.domain, "domain")
            } : null,
        ServerName = TypesMapper.CheckFieldExists(entity, "serverName")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.serverName, "serverName")
            } : null,
        SccmSites = TypesMapper.CheckFieldExists(entity, "sccmSites")
            ? new NullableSccmSiteList
            {
                Data = DynamicToSccmSiteList(entity.sccmSites, installKey)
            } : null,
    };
}
