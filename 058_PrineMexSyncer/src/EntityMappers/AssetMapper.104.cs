using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
using Ralvorix.Asset.GRPC;
// using Ralvorix.Asset.GRPC.Services; (no file holds this name)
using Ralvorix.Configuration.GRPC;
// using Ralvorix.Configuration.GRPC.Services; (no file holds this name)
// using PrineMex.Scanning.GRPC.Services; (no file holds this name)
// using PrineMex.Syncer.Controller; (no file holds this name)
// using PrineMex.Syncer.EntityProviders.Interface; (no file holds this name)
// using PrineMex.Syncer.Utils; (no file holds this name)
// using Ralvorix.Sync.Gateway.SyncerTokenServices; (no file holds this name)
// using Ralvorix.Utils.Logger; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Maps one loosely typed record to an AwsProductcode message. A field left out of the
        /// record stays null on the message, which is not the same as holding an empty string.
        /// </summary>
        private static Asset.GRPC.AwsProductcode DynamicToAwsProductcode(dynamic entity)
        {
            // Each field is read only after CheckFieldExists confirms it. Reading entity.x
            // directly on a missing field of a dynamic object could throw at runtime.
            return new Asset.GRPC.AwsProductcode
            {
                AwsProductcodeId = TypesMapper.CheckFieldExists(entity, "awsProductcodeId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.awsProductcodeId, "awsProductcodeId") } : null,
                ProductcodeId = TypesMapper.CheckFieldExists(entity, "productcodeId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.productcodeId, "productcodeId") } : null,
                ProductCodeType = TypesMapper.CheckFieldExists(entity, "productCodeType") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.productCodeType, "productCodeType") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
            };
        }
    }
}
