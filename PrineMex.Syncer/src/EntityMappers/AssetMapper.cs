/*
 * Converts a dynamically typed entity into a gRPC AdObject, filling each of four fields only when
 * the entity carries it, and can attach a key built from the object id and the install key in the
 * request headers.
 */
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.GrpcSender;
using Ralvorix.Stream.GRPC;
using Microsoft.Data.SqlClient;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        private static AdObject DynamicToAdObject(dynamic entity, GrpcHeadersData headersData, bool generateKey = false)
        {
            // A missing field stays null rather than an empty NullableString, so absent and empty
            // values remain distinct; lastScanned goes through the date-time reader instead of the
            // string one.
            var adObj = new AdObject
            {
                AdObjectId = !TypesMapper.CheckFieldExists(entity, "adObjectId") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.adObjectId, "adObjectId")
                },
                SamAccountName = !TypesMapper.CheckFieldExists(entity, "samAccountName") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.samAccountName, "samAccountName")
                },
                Domain = !TypesMapper.CheckFieldExists(entity, "domain") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.domain, "domain")
                },
                LastScanned = !TypesMapper.CheckFieldExists(entity, "lastScanned") ? null : new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned")
                }
            };
            // With generateKey set, the entity must carry adObjectId, since AdObjectId is null
            // otherwise and its Data is read here.
            if (generateKey) adObj.AdObjectKey = new NullableString { Data = KeyMapper.BuildKey(adObj.AdObjectId.Data, "AdObject", headersData.InstallKey) };
            return adObj;
        }
    }
}
