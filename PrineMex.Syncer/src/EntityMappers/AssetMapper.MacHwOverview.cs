/*
 * Builds a MacHwOverview message from a dynamically typed entity, one field at a time. For each
 * field, TypesMapper.CheckFieldExists is asked first; only then is the value read and converted by
 * a TypesMapper helper, and wrapped in a NullableString or NullableInt64. Fields that fail the
 * check are left null.
 */
namespace PrineMex.Syncer.EntityMappers
{
    using Ralvorix.Asset.GRPC;
    using Ralvorix.Stream.GRPC;

    public static partial class AssetMapper
    {

        /// <summary>
        /// Because entity is dynamic, each member access is bound at run time, and nameof(entity.x)
        /// yields the plain text "x", so the name passed to the helpers always matches the member
        /// being read.
        /// </summary>
        private static MacHwOverview DynamicToMacHwOverview(dynamic entity)
        {
            MacHwOverview macHwOverview = new MacHwOverview();

            // The conditional operator evaluates only its chosen branch, so entity.macHwOverviewId
            // is read only after the existence check passes; otherwise the property is null rather
            // than an empty wrapper.
            macHwOverview.MacHwOverviewId = TypesMapper.CheckFieldExists(entity, nameof(entity.macHwOverviewId)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.macHwOverviewId, nameof(entity.macHwOverviewId)) } : null;
            macHwOverview.MachineName = TypesMapper.CheckFieldExists(entity, nameof(entity.machineName)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.machineName, nameof(entity.machineName)) } : null;
            macHwOverview.MachineModel = TypesMapper.CheckFieldExists(entity, nameof(entity.machineModel)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.machineModel, nameof(entity.machineModel)) } : null;

            macHwOverview.CpuType = TypesMapper.CheckFieldExists(entity, nameof(entity.cpuType)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.cpuType, nameof(entity.cpuType)) } : null;
            // Unlike the string fields, the CPU count goes through GetDefaultProperty and is
            // wrapped in NullableInt64.
            macHwOverview.NrOfCpUs = TypesMapper.CheckFieldExists(entity, nameof(entity.nrOfCpUs)) ? new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.nrOfCpUs, nameof(entity.nrOfCpUs)) } : null;

            macHwOverview.CpuSpeed = TypesMapper.CheckFieldExists(entity, nameof(entity.cpuSpeed)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.cpuSpeed, nameof(entity.cpuSpeed)) } : null;
            macHwOverview.L2CachePerCpu = TypesMapper.CheckFieldExists(entity, nameof(entity.l2CachePerCpu)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.l2CachePerCpu, nameof(entity.l2CachePerCpu)) } : null;

            macHwOverview.Memory = TypesMapper.CheckFieldExists(entity, nameof(entity.memory)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.memory, nameof(entity.memory)) } : null;
            macHwOverview.BusSpeed = TypesMapper.CheckFieldExists(entity, nameof(entity.busSpeed)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.busSpeed, nameof(entity.busSpeed)) } : null;

            macHwOverview.BootRomVersion = TypesMapper.CheckFieldExists(entity, nameof(entity.bootRomVersion)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.bootRomVersion, nameof(entity.bootRomVersion)) } : null;
            macHwOverview.SerialNumber = TypesMapper.CheckFieldExists(entity, nameof(entity.serialNumber)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.serialNumber, nameof(entity.serialNumber)) } : null;

            // Packages follows the same Int64 path as NrOfCpUs rather than the string helper.
            macHwOverview.Packages = TypesMapper.CheckFieldExists(entity, nameof(entity.packages)) ? new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.packages, nameof(entity.packages)) } : null;
            macHwOverview.PlatformUuId = TypesMapper.CheckFieldExists(entity, nameof(entity.platformUuId)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.platformUuId, nameof(entity.platformUuId)) } : null;
            macHwOverview.SmcVersionSystem = TypesMapper.CheckFieldExists(entity, nameof(entity.smcVersionSystem)) ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.smcVersionSystem, nameof(entity.smcVersionSystem)) } : null;

            // The value is converted by GetDateTimeProperty, but the result is stored in a
            // NullableString wrapper.
            macHwOverview.LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged)) ? new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, nameof(entity.lastChanged)) } : null;

            // Any field whose existence check failed is still null in the returned object.
            return macHwOverview;
        }
    }
}
