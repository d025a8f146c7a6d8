/*
 * Builds a Ups message from a dynamic entity, copying only the properties the entity actually has.
 * Each property is first checked with TypesMapper.CheckFieldExists and then read by TypesMapper.
 * Text values go into NullableString wrappers, taken from the Stream.GRPC namespace through the
 * alias. Numeric values go into NullableInt64 wrappers from Asset.GRPC.
 */
using Newtonsoft.Json;

using System.Linq.Expressions;

using Google.Protobuf.WellKnownTypes;

using Ralvorix.Asset.GRPC;

using Ralvorix.Stream.GRPC;

using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using NullableInt64 = Ralvorix.Asset.GRPC.NullableInt64;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

using Type = System.Type;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Takes the entity as dynamic, so each access such as entity.upsId is bound at run time. The
    /// field-name string is passed both to the existence check and to the getter.
    /// </summary>
    private static Ups DynamicToUps(dynamic entity)
    {
        // Starts from an empty message. Any property missing from the entity leaves its Ups field
        // unassigned rather than wrapped with an empty value, so an absent field and a present one
        // can be told apart.
        var ups = new Ups();
        // Each check guards the read on the next line, so a missing property never triggers a
        // run-time binding lookup for a member the dynamic object lacks.
        if (TypesMapper.CheckFieldExists(entity, "upsId"))
            ups.UpsId = new NullableString { Data = TypesMapper.GetStringProperty(entity.upsId, "upsId") };
        if (TypesMapper.CheckFieldExists(entity, "manufacturer"))
            ups.Manufacturer = new NullableString { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") };
        if (TypesMapper.CheckFieldExists(entity, "model"))
            ups.Model = new NullableString { Data = TypesMapper.GetStringProperty(entity.model, "model") };
        if (TypesMapper.CheckFieldExists(entity, "upsSoftwareVersion"))
            ups.UpsSoftwareVersion = new NullableString { Data = TypesMapper.GetStringProperty(entity.upsSoftwareVersion, "upsSoftwareVersion") };
        if (TypesMapper.CheckFieldExists(entity, "agentSoftwareVersion"))
            ups.AgentSoftwareVersion = new NullableString { Data = TypesMapper.GetStringProperty(entity.agentSoftwareVersion, "agentSoftwareVersion") };
        if (TypesMapper.CheckFieldExists(entity, "name"))
            ups.Name = new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };
        if (TypesMapper.CheckFieldExists(entity, "attachedDevices"))
            ups.AttachedDevices = new NullableString { Data = TypesMapper.GetStringProperty(entity.attachedDevices, "attachedDevices") };
        // From here the numeric fields go through GetDefaultProperty instead of GetStringProperty.
        // Their results are stored in NullableInt64, and the key "batterYstatus" is matched with
        // its casing as written.
        if (TypesMapper.CheckFieldExists(entity, "batterYstatus"))
            ups.BatterYstatus = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.batterYstatus, "batterYstatus") };
        if (TypesMapper.CheckFieldExists(entity, "secondsOnBattery"))
            ups.SecondsOnBattery = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.secondsOnBattery, "secondsOnBattery") };
        if (TypesMapper.CheckFieldExists(entity, "estimatedMinutesRemaining"))
            ups.EstimatedMinutesRemaining = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.estimatedMinutesRemaining, "estimatedMinutesRemaining") };
        if (TypesMapper.CheckFieldExists(entity, "estimatedChargeRemaining"))
            ups.EstimatedChargeRemaining = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.estimatedChargeRemaining, "estimatedChargeRemaining") };
        if (TypesMapper.CheckFieldExists(entity, "batteryVoltage"))
            ups.BatteryVoltage = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.batteryVoltage, "batteryVoltage") };
        if (TypesMapper.CheckFieldExists(entity, "batteryCurrent"))
            ups.BatteryCurrent = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.batteryCurrent, "batteryCurrent") };
        if (TypesMapper.CheckFieldExists(entity, "batteryTemperature"))
            ups.BatteryTemperature = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.batteryTemperature, "batteryTemperature") };
        if (TypesMapper.CheckFieldExists(entity, "alarmsPresent"))
            ups.AlarmsPresent = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.alarmsPresent, "alarmsPresent") };
        // lastChanged is carried as a string in a NullableString, like the descriptive fields
        // above, not as a number.
        if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            ups.LastChanged = new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };

        // The result holds only the fields whose checks passed. An entity with none of these
        // properties yields a Ups with every field unassigned.
        return ups;
    }
}
