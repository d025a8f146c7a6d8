/*
 * Builds a gRPC VmwareProductInfo message from a loosely typed dynamic object, as one part of the
 * partial AssetMapper class. The mapping works field by field over fourteen string fields. For
 * each one, the code asks TypesMapper.CheckFieldExists whether the entity carries that key. If it
 * does, the value read through TypesMapper.GetStringProperty is wrapped in a
 * Ralvorix.Stream.GRPC.NullableString; if not, the field is set to null. This lets a missing key
 * stay distinct from a present key.
 */
using Grpc.Core;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Scanning;
using Ralvorix.Model.User;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
using Polly.Timeout;
using System;
using System.Dynamic;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Private, so it is reached only from within AssetMapper. The entity is dynamic, so member
        /// access such as entity.name is bound at run time and runs only after the matching
        /// existence check has succeeded.
        /// </summary>
        private static Ralvorix.Asset.GRPC.VmwareProductInfo DynamicToVmwareProductInfo(dynamic entity)
        {
            // Each key string, such as "localebuild", must match the source object's key exactly,
            // including case; the same string is passed to GetStringProperty alongside the value.
            // For example, an entity holding only name and version yields a message where Name and
            // Version are set and the other twelve fields are null.
            var response = new Ralvorix.Asset.GRPC.VmwareProductInfo()
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                ApiType = TypesMapper.CheckFieldExists(entity, "apiType") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.apiType, "apiType") } : null,
                ApiVersion = TypesMapper.CheckFieldExists(entity, "apiVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.apiVersion, "apiVersion") } : null,
                Build = TypesMapper.CheckFieldExists(entity, "build") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.build, "build") } : null,
                FullName = TypesMapper.CheckFieldExists(entity, "fullName") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.fullName, "fullName") } : null,
                InstanceUuid = TypesMapper.CheckFieldExists(entity, "instanceUuid") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.instanceUuid, "instanceUuid") } : null,
                LicenseProductName = TypesMapper.CheckFieldExists(entity, "licenseProductName") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.licenseProductName, "licenseProductName") } : null,
                LicenseProductVersion = TypesMapper.CheckFieldExists(entity, "licenseProductVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.licenseProductVersion, "licenseProductVersion") } : null,
                Localebuild = TypesMapper.CheckFieldExists(entity, "localebuild") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.localebuild, "localebuild") } : null,
                LocaleVersion = TypesMapper.CheckFieldExists(entity, "localeVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.localeVersion, "localeVersion") } : null,
                OperatingSystemType = TypesMapper.CheckFieldExists(entity, "operatingSystemType") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.operatingSystemType, "operatingSystemType") } : null,
                ProductLineId = TypesMapper.CheckFieldExists(entity, "productLineId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.productLineId, "productLineId") } : null,
                Vendor = TypesMapper.CheckFieldExists(entity, "vendor") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.vendor, "vendor") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
            };
            
            // A fresh message is built and returned on every call, with no caching between calls.
            return response;
        }
    }
}
