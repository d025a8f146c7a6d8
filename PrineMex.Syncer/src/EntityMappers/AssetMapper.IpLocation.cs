/*
 * Converts a dynamically typed entity into an IpLocation gRPC message and gives it a key built
 * from its id, the "IpLocation" type name, the install key and any cloud id. Each field is filled
 * only when the entity has the matching field; otherwise that field stays null rather than holding
 * an empty wrapper.
 */
using System;
using System.Linq.Expressions;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.Extensions;
using Ralvorix.Stream.GRPC;
using StreamGRPC = Ralvorix.Stream.GRPC;
using AssetGRPC = Ralvorix.Asset.GRPC;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Being private, this is reachable only from within AssetMapper; every field lookup goes
        /// through TypesMapper so a missing field is detected before it is read from the dynamic
        /// entity.
        /// </summary>
        private static IpLocation DynamicToIpLocation(dynamic entity, string installKey)
        {

            IpLocation ipLocation = new IpLocation
            {
                IpLocationId = TypesMapper.CheckFieldExists(entity, "ipLocationId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "ipLocationId") } : null,
                StartIp = TypesMapper.CheckFieldExists(entity, "startIp") ? new NullableInt64() { Data = Convert.ToInt64(TypesMapper.ConvertFromIpAddressToInteger(entity.realStart, "startIp")) } : null,
                EndIp = TypesMapper.CheckFieldExists(entity, "endIp") ? new NullableInt64() { Data = Convert.ToInt64(TypesMapper.ConvertFromIpAddressToInteger(entity.realEnd, "endIp")) } : null,
                IpLocation_ = TypesMapper.CheckFieldExists(entity, "ipLocation") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "ipLocation") } : null,
                RealStart = TypesMapper.CheckFieldExists(entity, "realStart") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "realStart") } : null,
                RealEnd = TypesMapper.CheckFieldExists(entity, "realEnd") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "realEnd") } : null,
                PackageShare = TypesMapper.CheckFieldExists(entity, "packageShare") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "packageShare") } : null,
                ShareUserName = TypesMapper.CheckFieldExists(entity, "shareUserName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "shareUserName") } : null,
                SharePassword = TypesMapper.CheckFieldExists(entity, "sharePassword") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "sharePassword") } : null,
                ShareKeyHash = TypesMapper.CheckFieldExists(entity, "shareKeyHash") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "shareKeyHash") } : null
            };

            // An absent cloudId is passed on as null, so BuildKey gets no cloud id.
            dynamic cloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? entity.cloudId : null;
            // This relies on ipLocationId having been present, since IpLocationId is null
            // otherwise and reading its Data would throw.
            ipLocation.IpLocationKey = new NullableString
            {
                Data = KeyMapper.BuildKey(ipLocation.IpLocationId.Data, "IpLocation", installKey, cloudId: cloudId)
            };
            return ipLocation;
        }
    }
}
