/*
 * Builds a software-metadata gRPC message from a dynamic normalized record, one field at a time.
 * Every field except the name is first checked for presence with TypesMapper.CheckFieldExists and
 * only then read. A present value is wrapped in a nullable wrapper message, and an absent one
 * leaves the property null.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes the record as dynamic, so each member access such as normalizedData.brand is
        /// resolved at run time against whatever object the caller passes.
        /// </summary>
        private static Ralvorix.Asset.GRPC.SoftwareMetadata SoftwareToSoftwareMetadata(dynamic normalizedData)
        {
            Ralvorix.Asset.GRPC.SoftwareMetadata result = new Ralvorix.Asset.GRPC.SoftwareMetadata();

            // The presence check keeps a missing key apart from an empty value. For example, a
            // record with brand set but no version gets a Brand wrapper holding the brand string,
            // while Version stays null.
            result.SoftwareMetadataId = TypesMapper.CheckFieldExists(normalizedData, "softwareMetadataId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.softwareMetadataId, "softwareMetadataId") } : null;
            // Name is read with no presence check and written as a plain string, not a wrapper,
            // unlike every other field here.
            result.Name = TypesMapper.GetStringProperty(normalizedData.name, "name");
            result.Brand = TypesMapper.CheckFieldExists(normalizedData, "brand") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.brand, "brand") } : null;
            result.Version = TypesMapper.CheckFieldExists(normalizedData, "version") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.version, "version") } : null;
            result.MarketVersion = TypesMapper.CheckFieldExists(normalizedData, "marketVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.marketVersion, "marketVersion") } : null;
            result.Build = TypesMapper.CheckFieldExists(normalizedData, "build") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.build, "build") } : null;
            result.Edition = TypesMapper.CheckFieldExists(normalizedData, "edition") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.edition, "edition") } : null;
            result.Architecture = TypesMapper.CheckFieldExists(normalizedData, "architecture") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.architecture, "architecture") } : null;
            result.Language = TypesMapper.CheckFieldExists(normalizedData, "language") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.language, "language") } : null;
            result.Cpe = TypesMapper.CheckFieldExists(normalizedData, "cpe") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.cpe, "cpe") } : null;
            result.Type = TypesMapper.CheckFieldExists(normalizedData, "type") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.type, "type") } : null;
            result.Category = TypesMapper.CheckFieldExists(normalizedData, "category") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.category, "category") } : null;
            result.NreHash = TypesMapper.CheckFieldExists(normalizedData, "nreHash") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.nreHash, "nreHash") } : null;
            result.RawHash = TypesMapper.CheckFieldExists(normalizedData, "rawHash") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(normalizedData.rawHash, "rawHash") } : null;
            // BrandId uses the Asset NullableInt64 wrapper with GetDefaultProperty, where the
            // string fields use the Stream NullableString wrapper with GetStringProperty.
            result.BrandId = TypesMapper.CheckFieldExists(normalizedData, "brandId") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(normalizedData.brandId, "brandId") } : null;

            // Any field whose key was absent remains null in the returned message.
            return result;
        }
    }

}
