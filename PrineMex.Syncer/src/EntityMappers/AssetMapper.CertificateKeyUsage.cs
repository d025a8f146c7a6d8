/*
 * Builds a gRPC CertificateKeyUsage message from a dynamic entity, setting each of its three
 * fields only when the entity contains that field.
 */
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers
{
    using System.Collections.Concurrent;
    using System.Linq.Expressions;
    using Ralvorix.AssetCommon.GRPC;
    using Ralvorix.AsServer.GRPC;
    using Ralvorix.Stream.GRPC;
    using Microsoft.Data.SqlClient;


    public static partial class AssetMapper
    {
        private static Asset.GRPC.CertificateKeyUsage DynamicToCertificateKeyUsage(dynamic entity)
        {
            var keyUsage = new Asset.GRPC.CertificateKeyUsage();

            // A field missing from the entity leaves the matching wrapper unset, rather than set
            // to a wrapper holding an empty value.
            if (TypesMapper.CheckFieldExists(entity, "keyUsageId"))
            {
                keyUsage.KeyUsageId = new NullableString { Data = TypesMapper.GetStringProperty(entity, "keyUsageId") };
            }

            if (TypesMapper.CheckFieldExists(entity, "certificateId"))
            {
                keyUsage.CertificateId = new NullableString { Data = TypesMapper.GetStringProperty(entity, "certificateId") };
            }

            if (TypesMapper.CheckFieldExists(entity, "keyUsageTypeId"))
            {
                // The numeric type id is read through GetDefaultProperty with 0 as its default
                // argument, unlike the two string ids.
                keyUsage.KeyUsageTypeId = new Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity, "keyUsageTypeId", 0) };
            }

            return keyUsage;
        }
    }
}
