/*
 * Builds a gRPC Processor asset message from a loosely typed dynamic record, copying only the
 * fields the record carries. Each known field name is first tested with
 * TypesMapper.CheckFieldExists, and only then is the member read and converted by a TypesMapper
 * helper chosen by the target type. Text fields go through GetStringProperty into a
 * NullableString, numeric fields through GetDefaultProperty into a NullableFloat, and the change
 * timestamp through GetDateTimeProperty into a NullableString. Fields absent from the record leave
 * the matching message property at its default, so the result may be only partly filled.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper 
{
	/// <summary>
	/// Takes dynamic, so member lookups are bound at runtime, which is why every read below is
	/// guarded by a field check. Being private, it is reachable only from within AssetMapper.
	/// </summary>
	private static Asset.GRPC.Processor DynamicToProcessor(dynamic entity)
	{
		// Starts empty, and each block below fills at most one property. The blocks are
		// independent, so their order does not change the result.
		var request = new Asset.GRPC.Processor();

		// The check must come before entity.processorId is read, because a runtime-bound read of a
		// member the object lacks may throw and abort the whole mapping.
		if (TypesMapper.CheckFieldExists(entity, "processorId"))
		{
			// Setting the wrapper marks the field as present even when its Data is empty, whereas
			// an absent field leaves ProcessorId unset.
			request.ProcessorId = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.processorId, "processorId")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "addressWidth"))
		{
			// The same name appears three times in each block: as the checked key, as the member
			// read, and as the helper's second argument. Renaming a field means changing all
			// three.
			request.AddressWidth = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.addressWidth, "addressWidth")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "architecture"))
		{
			// The result of GetDefaultProperty is assigned to NullableFloat.Data through dynamic
			// binding, so a value that cannot convert to that type fails here at runtime rather
			// than at compile time.
			request.Architecture = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.architecture, "architecture")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "availabilityId"))
		{
			request.AvailabilityId = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.availabilityId, "availabilityId")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "caption"))
		{
			request.Caption = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.caption, "caption")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "cpuStatus"))
		{
			request.CpuStatus = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.cpuStatus, "cpuStatus")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "dataWidth"))
		{
			request.DataWidth = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.dataWidth, "dataWidth")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "deviceId"))
		{
			request.DeviceId = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "extClock"))
		{
			request.ExtClock = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.extClock, "extClock")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "family"))
		{
			request.Family = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.family, "family")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "l2CacheSize"))
		{
			request.L2CacheSize = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.l2CacheSize, "l2CacheSize")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "l2CacheSpeed"))
		{
			request.L2CacheSpeed = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.l2CacheSpeed, "l2CacheSpeed")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "level"))
		{
			request.Level = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.level, "level")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "manufacturer"))
		{
			request.Manufacturer = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "maxClockSpeed"))
		{
			request.MaxClockSpeed = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.maxClockSpeed, "maxClockSpeed")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "name"))
		{
			request.Name = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.name, "name")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "numberOfCores"))
		{
			request.NumberOfCores = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.numberOfCores, "numberOfCores")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "numberOfLogicalProcessors"))
		{
			request.NumberOfLogicalProcessors = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.numberOfLogicalProcessors, "numberOfLogicalProcessors")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "processorInformation"))
		{
			request.ProcessorInformation = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.processorInformation, "processorInformation")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "processorType"))
		{
			request.ProcessorType = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.processorType, "processorType")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "revision"))
		{
			request.Revision = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.revision, "revision")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "socketDesignation"))
		{
			request.SocketDesignation = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.socketDesignation, "socketDesignation")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "stepping"))
		{
			// Stepping and Version are read as strings, while neighbouring fields such as Revision
			// and Level are floats. Switching a field between the two kinds means changing both
			// the wrapper type and the helper call.
			request.Stepping = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.stepping, "stepping")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "uniqueId"))
		{
			request.UniqueId = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.uniqueId, "uniqueId")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "upgradeMethod"))
		{
			request.UpgradeMethod = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.upgradeMethod, "upgradeMethod")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "version"))
		{
			request.Version = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.version, "version")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "voltageCaps"))
		{
			request.VoltageCaps = new NullableFloat()
            {
                Data = TypesMapper.GetDefaultProperty(entity.voltageCaps, "voltageCaps")
            };
		}
		if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
		{
			// LastChanged is the one field read with GetDateTimeProperty, and its result is stored
			// in a NullableString, so the timestamp reaches the message as text.
			request.LastChanged = new NullableString()
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
            };
		}
		// Returned as built, with no further checks. A record containing none of the listed fields
		// yields an otherwise empty Processor.
		return request;
	}
}
