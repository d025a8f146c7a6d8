/*
 * Converts a loosely typed record into a MacNetwork message by copying each known key through
 * TypesMapper helpers into nullable wrapper fields. It is part of the static partial AssetMapper
 * and is private, so only other AssetMapper code can call it.
 */
using System;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Grpc.Core;
using Microsoft.Extensions.DependencyInjection;
using System.Security.Cryptography;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{

    /// <summary>
    /// Each field is assigned only when CheckFieldExists finds its key. A missing key leaves that
    /// field unassigned, while a present key always gets a wrapper, whatever value the helper
    /// returns.
    /// </summary>
    private static MacNetwork DynamicToMacNetwork(dynamic entity)
    {
        MacNetwork protoModel = new MacNetwork();
        // The string passed to each getter repeats the member name read from entity. Because
        // entity is dynamic, a mismatch compiles fine, so keep both in step when renaming a key.
        if(TypesMapper.CheckFieldExists(entity, "macNetworkId")) {protoModel.MacNetworkId = new NullableString{Data=TypesMapper.GetStringProperty(entity.macNetworkId, "macNetworkId")};}
        if(TypesMapper.CheckFieldExists(entity, "name")) {protoModel.Name = new NullableString{Data=TypesMapper.GetStringProperty(entity.name, "name")};}
        // serviceOrder is read with GetDefaultProperty into a NullableInt64, so its result must
        // convert to a long at runtime.
        if(TypesMapper.CheckFieldExists(entity, "serviceOrder")) {protoModel.ServiceOrder = new NullableInt64{Data = TypesMapper.GetDefaultProperty(entity.serviceOrder, "serviceOrder")  };}
        if(TypesMapper.CheckFieldExists(entity, "hardware")) {protoModel.Hardware = new NullableString{Data=TypesMapper.GetStringProperty(entity.hardware, "hardware")};}
        if(TypesMapper.CheckFieldExists(entity, "bsdDeviceName")) {protoModel.BsdDeviceName = new NullableString{Data=TypesMapper.GetStringProperty(entity.bsdDeviceName, "bsdDeviceName")};}
        if(TypesMapper.CheckFieldExists(entity, "type")) {protoModel.Type = new NullableString{Data=TypesMapper.GetStringProperty(entity.type, "type")};}
        // lastChanged is read as a date-time but is stored in a string wrapper.
        if(TypesMapper.CheckFieldExists(entity, "lastChanged")) {protoModel.LastChanged = new NullableString{Data=TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")};}
        if(TypesMapper.CheckFieldExists(entity, "mac")) {protoModel.Mac = new NullableString{Data=TypesMapper.GetStringProperty(entity.mac, "mac")};}
        if(TypesMapper.CheckFieldExists(entity, "ipv4")) {protoModel.Ipv4 = new NullableString{Data=TypesMapper.GetStringProperty(entity.ipv4, "ipv4")};}
        if(TypesMapper.CheckFieldExists(entity, "ipv4Mask")) {protoModel.Ipv4Mask = new NullableString{Data=TypesMapper.GetStringProperty(entity.ipv4Mask, "ipv4Mask")};}
        if(TypesMapper.CheckFieldExists(entity, "iPv6")) {protoModel.IPv6 = new NullableString{Data=TypesMapper.GetStringProperty(entity.iPv6, "iPv6")};}
        if(TypesMapper.CheckFieldExists(entity, "iPv6Prefix")) {protoModel.IPv6Prefix = new NullableString{Data=TypesMapper.GetStringProperty(entity.iPv6Prefix, "iPv6Prefix")};}
        if(TypesMapper.CheckFieldExists(entity, "gateway")) {protoModel.Gateway = new NullableString{Data=TypesMapper.GetStringProperty(entity.gateway, "gateway")};}
        // An entity with none of these keys still yields a message, with every field left
        // unassigned.
        return protoModel;
    }
}
