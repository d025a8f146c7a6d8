/*
 * Builds a gRPC OperatingSystemRecoveryConfiguration message from a dynamic entity, one property
 * at a time. For each property, TypesMapper.CheckFieldExists decides whether to read the field. If
 * it exists, a TypesMapper getter reads it and the value is put in a wrapper. If it does not, the
 * message property stays null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{

    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so every member access such as entity.autoReboot is resolved only
        /// at runtime. The names passed to TypesMapper must match the entity's field names exactly.
        /// </summary>
        private static OperatingSystemRecoveryConfiguration DynamicToOperatingSystemRecoveryConfiguration(dynamic entity)
        {
            // The conditional operator evaluates only the chosen branch. This means entity.x is
            // read only after CheckFieldExists has returned true for "x". An absent field gives
            // null rather than a wrapper around a default value. Each target-typed new() creates
            // the wrapper type declared by its property.
            var grpcType = new OperatingSystemRecoveryConfiguration
            {
                OperatingSystemRecoveryConfigurationId = TypesMapper.CheckFieldExists(entity,"operatingSystemRecoveryConfigurationId") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.operatingSystemRecoveryConfigurationId, "operatingSystemRecoveryConfigurationId") } : null,

                AutoReboot = TypesMapper.CheckFieldExists(entity, "autoReboot") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.autoReboot, "autoReboot")
                } : null,

                DebugFilepath = TypesMapper.CheckFieldExists(entity, "debugFilepath") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.debugFilepath, "debugFilepath") } : null,

                DebugInfoType = TypesMapper.CheckFieldExists(entity, "debugInfoType") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.debugInfoType, "debugInfoType")
                } : null,

                KernelDumpOnly = TypesMapper.CheckFieldExists(entity, "kernelDumpOnly") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.kernelDumpOnly, "kernelDumpOnly")
                } : null,

                MiniDumpDirectory = TypesMapper.CheckFieldExists(entity, "miniDumpDirectory") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.miniDumpDirectory, "miniDumpDirectory") } : null,

                OverwriteExistingDebugFile = TypesMapper.CheckFieldExists(entity, "overwriteExistingDebugFile") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.overwriteExistingDebugFile, "overwriteExistingDebugFile")
                } : null,

                SendAdminAlert = TypesMapper.CheckFieldExists(entity, "sendAdminAlert") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.sendAdminAlert, "sendAdminAlert")
                } : null,

                WriteDebugInfo = TypesMapper.CheckFieldExists(entity, "writeDebugInfo") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.writeDebugInfo, "writeDebugInfo")
                } : null,

                WriteToSystemlog = TypesMapper.CheckFieldExists(entity, "writeToSystemlog") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.writeToSystemlog, "writeToSystemlog")
                } : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString
                { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,

            };

            // Properties whose fields were missing are still null at this point.
            return grpcType;
        }



    }
}
