/*
 * Converts a dynamically typed entity into the root AdObject gRPC message, copying each known
 * field only when the entity carries it, then deriving the object's key from its id and the
 * install key from the request headers.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Sync.GRPC;
using PrineMex.Syncer.GrpcSender;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// From headersData only InstallKey is read, and only when building the key.
    /// </summary>
    private static AdObject DynamicToRootAdObject(dynamic entity, GrpcHeadersData headersData)
    {
        // A field missing from the entity is left null rather than wrapped with empty data.
        var adObject = new AdObject
        {
            AdObjectId = TypesMapper.CheckFieldExists(entity, "adObjectId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.adObjectId, "adObjectId") }
                : null,

            SamAccountName = TypesMapper.CheckFieldExists(entity, "samAccountName")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.samAccountName, "samAccountName") }
                : null,

            Domain = TypesMapper.CheckFieldExists(entity, "domain")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.domain, "domain") }
                : null,

            LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned")
                ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned") }
                : null,

            AdObjectKey = TypesMapper.CheckFieldExists(entity, "adObjectKey")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.adObjectKey, "adObjectKey") }
                : null,

            BitLockerRecoveryKeys =
                TypesMapper.CheckFieldExists(entity, "bitLockerRecoveryKeys")
                    ? new NullableBitLockerRecoveryKeyList { Data = DynamicToBitLockerRecoveryKeyList(entity.bitLockerRecoveryKeys) }
                    : null
        };

        // This overwrites any adObjectKey copied above, so the key is built from AdObjectId, the
        // fixed type name "AdObject" and the install key, with the last two BuildKey arguments
        // passed as null.
        adObject.AdObjectKey = new NullableString
        {
            Data = KeyMapper.BuildKey(adObject.AdObjectId.Data, "AdObject", headersData.InstallKey, null, null)
        };

        return adObject;
    }
}
