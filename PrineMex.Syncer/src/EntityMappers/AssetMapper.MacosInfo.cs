/*
 * Converts a dynamically typed entity into a MacosInfo message for the partial AssetMapper class.
 * All ten fields follow the same pattern: a TypesMapper check on the property name chooses between
 * a NullableString wrapping the helper's converted value and null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, member access and helper calls bind at run time. The name string
    /// given to each check and helper must match the property read, as "bootVolume" with
    /// entity.bootVolume, keeping casings such as computeRName as written.
    /// </summary>
    private static MacosInfo DynamicToMacosInfo(dynamic entity)
    {
        // The ternary evaluates only the chosen branch, so entity.systemVersion is read only after
        // the systemVersion check succeeds; otherwise SystemVersion is null. LastChanged alone
        // goes through GetDateTimeProperty, yet still lands in a NullableString.
        return new MacosInfo
        {
            MacOsInfoId = TypesMapper.CheckFieldExists(entity, "macOsInfoId") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.macOsInfoId, "macOsInfoId")
            } : null,
            SystemVersion = TypesMapper.CheckFieldExists(entity, "systemVersion") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.systemVersion, "systemVersion")
            } : null,
            KernelVersion = TypesMapper.CheckFieldExists(entity, "kernelVersion") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.kernelVersion, "kernelVersion")
            } : null,
            BootVolume = TypesMapper.CheckFieldExists(entity, "bootVolume") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.bootVolume, "bootVolume")
            } : null,
            BootMode = TypesMapper.CheckFieldExists(entity, "bootMode") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.bootMode, "bootMode")
            } : null,
            ComputeRName = TypesMapper.CheckFieldExists(entity, "computeRName") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.computeRName, "computeRName")
            } : null,
            UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.userName, "userName")
            } : null,
            SecureVirtualMemory = TypesMapper.CheckFieldExists(entity, "secureVirtualMemory") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.secureVirtualMemory, "secureVirtualMemory")
            } : null,
            SixtyFourBitKernelAndExts = TypesMapper.CheckFieldExists(entity, "sixtyFourBitKernelAndExts") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.sixtyFourBitKernelAndExts, "sixtyFourBitKernelAndExts")
            } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
            } : null
        };
    }
}
