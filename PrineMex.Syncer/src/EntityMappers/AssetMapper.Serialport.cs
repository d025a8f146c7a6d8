/*
 * Converts a dynamic entity with lowerCamelCase field names into a gRPC Serialport message. Each
 * field goes through the same two steps: TypesMapper.CheckFieldExists decides whether the field is
 * present, and if it is, a TypesMapper getter chosen by the field's type reads it and the value is
 * wrapped in a NullableString, NullableBool or NullableFloat.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using Serialport = Ralvorix.Asset.GRPC.Serialport;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Private, so only other parts of the partial AssetMapper class can call it; the result starts
    /// empty and each wrapper is filled in turn.
    /// </summary>
    private static Serialport DynamicToSerialport(dynamic entity)
    {
        Serialport dynamicSerialport = new Serialport();
        // A null wrapper means the field was absent from the entity, which keeps "missing" apart
        // from a present but empty string.
        if (!TypesMapper.CheckFieldExists(entity, "serialPortId")) dynamicSerialport.SerialPortId = null;
        else dynamicSerialport.SerialPortId = new NullableString
            {
            Data = (string)TypesMapper.GetStringProperty(entity.serialPortId, "serialPortId")
            };

        if (!TypesMapper.CheckFieldExists(entity, "availabilityId")) dynamicSerialport.AvailabilityId = null;
        else dynamicSerialport.AvailabilityId = new NullableString
            {
            Data = (string)TypesMapper.GetStringProperty(entity.availabilityId, "availabilityId")
            };
            
        // The key is all lowercase here, unlike the others, and must match the entity's spelling
        // exactly or the field reads as absent.
        if (!TypesMapper.CheckFieldExists(entity, "isbinary")) dynamicSerialport.Isbinary = null;
        else dynamicSerialport.Isbinary = new NullableBool
            {
            Data = (bool)TypesMapper.GetDefaultProperty(entity.isbinary, "isbinary")
            };

        if (!TypesMapper.CheckFieldExists(entity, "deviceId")) dynamicSerialport.DeviceId = null;
        else dynamicSerialport.DeviceId = new NullableString
            {
            Data = (string)TypesMapper.GetStringProperty(entity.deviceId, "deviceId" )
        };

        // The cast is bound at runtime from the value's actual type, so a boxed int 115200 becomes
        // 115200f, while a value that cannot convert to float throws.
        if (!TypesMapper.CheckFieldExists(entity, "maxBaudRate")) dynamicSerialport.MaxBaudRate = null;
        else dynamicSerialport.MaxBaudRate = new NullableFloat
            {
            Data = (float)TypesMapper.GetDefaultProperty(entity.maxBaudRate, "maxBaudRate")
            };

        if (!TypesMapper.CheckFieldExists(entity, "maximumInputBufferSize")) dynamicSerialport.MaximumInputBufferSize = null;
        else dynamicSerialport.MaximumInputBufferSize = new NullableFloat
            {
            Data = (float)TypesMapper.GetDefaultProperty(entity.maximumInputBufferSize, "maximumInputBufferSize")
            };

        if (!TypesMapper.CheckFieldExists(entity, "maximumOutputBufferSize")) dynamicSerialport.MaximumOutputBufferSize = null;
        else dynamicSerialport.MaximumOutputBufferSize = new NullableFloat
            {
            Data = (float)TypesMapper.GetDefaultProperty(entity.maximumOutputBufferSize, "maximumOutputBufferSize")
            };

        if (!TypesMapper.CheckFieldExists(entity, "osAutoDiscovered")) dynamicSerialport.OsAutoDiscovered = null;
        else dynamicSerialport.OsAutoDiscovered = new NullableBool
            {
            Data = (bool)TypesMapper.GetDefaultProperty(entity.osAutoDiscovered, "osAutoDiscovered")
            };
        
        if (!TypesMapper.CheckFieldExists(entity, "providerType")) dynamicSerialport.ProviderType = null;
        else dynamicSerialport.ProviderType = new NullableString
            {
            Data = (string)TypesMapper.GetStringProperty(entity.providerType, "providerType")
            };
            
        // The date-time getter is used for reading, but the result is stored in a string wrapper.
        if (!TypesMapper.CheckFieldExists(entity, "lastChanged")) dynamicSerialport.LastChanged = null;
        else dynamicSerialport.LastChanged = new NullableString
            {
            Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
            };
        // Fields that were never found stay null in the returned message.
        return dynamicSerialport;
    }
}
