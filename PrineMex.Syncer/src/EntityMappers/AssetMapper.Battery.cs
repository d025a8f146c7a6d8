/*
 * Builds a gRPC Battery message from a dynamically typed entity, copying only the fields the
 * entity actually has. Each present field is read through a typed helper and wrapped in a nullable
 * wrapper message, so a field that is absent stays unset rather than getting a default value. The
 * aliases pick NullableFloat and NullableBool from the Asset namespace but NullableString from the
 * Stream namespace.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;
using System.Dynamic;
using Newtonsoft.Json;
using Microsoft.CSharp.RuntimeBinder;

using static TypesMapper;


public static partial class AssetMapper
{

    
    private static Battery DynamicToBattery(dynamic entity)
    {
        var battery = new Battery();

        // The existence check comes before each read so that a missing key is never accessed
        // through the dynamic binder.
        if (CheckFieldExists(entity, "win32Batteryid" ))
            battery.Win32Batteryid = new NullableString { Data = GetStringProperty(entity.win32Batteryid, "win32Batteryid") };

        if (CheckFieldExists(entity, "availability" ))
            battery.Availability = new NullableFloat { Data = GetDefaultProperty(entity.availability, "availability") };

        if (CheckFieldExists(entity, "batteryStatus" ))
            battery.BatteryStatus = new NullableFloat { Data = GetDefaultProperty(entity.batteryStatus, "batteryStatus") };

        if (CheckFieldExists(entity, "chemisTry" ))
            battery.ChemisTry = new NullableFloat { Data = GetDefaultProperty(entity.chemisTry, "chemisTry") };

        if (CheckFieldExists(entity, "designCapacity" ))
            battery.DesignCapacity = new NullableFloat { Data = GetDefaultProperty(entity.designCapacity, "designCapacity") };

        if (CheckFieldExists(entity, "deviceId" ))
            battery.DeviceId = new NullableString { Data = GetStringProperty(entity.deviceId, "deviceId") };

        if (CheckFieldExists(entity, "name" ))
            battery.Name = new NullableString { Data = GetStringProperty(entity.name, "name") };

        if (CheckFieldExists(entity, "powerManagementCapabilities" ))
            battery.PowerManagementCapabilities = new NullableString { Data = GetStringProperty(entity.powerManagementCapabilities, "powerManagementCapabilities") };

        // The same helper feeds both float and bool wrappers, so its dynamic result is converted
        // at runtime to the type of the Data property it is assigned to.
        if (CheckFieldExists(entity, "powerManagementSupported" ))
            battery.PowerManagementSupported = new NullableBool { Data = GetDefaultProperty(entity.powerManagementSupported, "powerManagementSupported") };

        if (CheckFieldExists(entity, "smartBatteryVersion" ))
            battery.SmartBatteryVersion = new NullableString { Data = GetStringProperty(entity.smartBatteryVersion, "smartBatteryVersion") };

        if (CheckFieldExists(entity, "lastChanged" ))
            battery.LastChanged = new NullableString { Data = GetDateTimeProperty(entity.lastChanged, "lastChanged") };

        // If no field matched, the result is a Battery with every property unset.
        return battery;
    }

}
