/*
 * Maps a dynamic organization record into an O365Organization gRPC message. Each field present on
 * the source is copied into a nullable wrapper, and each absent field is left null. A key is then
 * derived from the mapped organization id, the fixed type name "O365Organization" and the install
 * key.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
using Ralvorix.Asset.GRPC;
using Microsoft.Extensions.DependencyInjection;
using SqlKata;
using System.Collections.Concurrent;
using System.Dynamic;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity must carry o365OrganizationId, because the key step reads
        /// organization.O365OrganizationId.Data and a missing field leaves that wrapper null, so
        /// the call throws a NullReferenceException.
        /// </summary>
        private static O365Organization DynamicToO365Organization(dynamic entity, string installKey)
        {
            // Each property is tested with CheckFieldExists before it is read, so a field missing
            // from the entity becomes a null wrapper rather than a wrapper holding a default
            // value. Only dirSyncEnabled is read through GetDefaultProperty into a NullableBool.
            // The date-like fields companyLastDirSyncTime and lastScan stay strings.
            var organization = new O365Organization()
            {
                O365OrganizationId = TypesMapper.CheckFieldExists(entity, "o365OrganizationId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.o365OrganizationId, "o365OrganizationId") } : null,
                TenantId = TypesMapper.CheckFieldExists(entity, "tenantId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.tenantId, "tenantId") } : null,
                DisplayName = TypesMapper.CheckFieldExists(entity, "displayName") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.displayName, "displayName") } : null,
                Country = TypesMapper.CheckFieldExists(entity, "country") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.country, "country") } : null,
                City = TypesMapper.CheckFieldExists(entity, "city") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.city, "city") } : null,
                CountryName = TypesMapper.CheckFieldExists(entity, "countryName") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.countryName, "countryName") } : null,
                PostalCode = TypesMapper.CheckFieldExists(entity, "postalCode") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.postalCode, "postalCode") } : null,
                State = TypesMapper.CheckFieldExists(entity, "state") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.state, "state") } : null,
                Street = TypesMapper.CheckFieldExists(entity, "street") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.street, "street") } : null,
                TelephoneNumber = TypesMapper.CheckFieldExists(entity, "telephoneNumber") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.telephoneNumber, "telephoneNumber") } : null,
                CompanyLastDirSyncTime = TypesMapper.CheckFieldExists(entity, "companyLastDirSyncTime") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.companyLastDirSyncTime, "companyLastDirSyncTime") } : null,
                DirSyncEnabled = TypesMapper.CheckFieldExists(entity, "dirSyncEnabled") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.dirSyncEnabled, "dirSyncEnabled") } : null,
                LastScan = TypesMapper.CheckFieldExists(entity, "lastScan") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastScan, "lastScan") } : null
            };
            // The key is set after the initializer because it needs the already-mapped id. For
            // example, id "x" and install key "k" give KeyMapper.BuildKey("x", "O365Organization",
            // "k").
            organization.O365OrganizationKey = new Stream.GRPC.NullableString() { Data = KeyMapper.BuildKey(organization.O365OrganizationId.Data, "O365Organization", installKey) };
            return organization;
        }
    }
}
