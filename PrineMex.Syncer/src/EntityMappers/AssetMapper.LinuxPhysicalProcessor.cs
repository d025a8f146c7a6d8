/*
 * Turns a dynamically typed entity into a LinuxPhysicalProcessor message, as one part of the
 * partial AssetMapper. Each target property is filled on its own: TypesMapper.CheckFieldExists
 * decides whether the field is present. If it is, one of three TypesMapper converters supplies the
 * value, which is wrapped in a nullable message type. If it is not, the property stays null. The
 * aliases below fix which imported namespace's NullableInt64 and NullableString those simple names
 * mean, so every wrapper built here comes from those two namespaces.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

using NullableInt64 = Ralvorix.Asset.GRPC.NullableInt64;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each property uses the same pattern. nameof(entity.x) yields the plain text "x" at compile
    /// time, so the existence check and the converter both receive the source field name in camel
    /// case. Because the conditional operator evaluates only the chosen branch, entity.x is read
    /// only after CheckFieldExists returns true. A missing field therefore gives a null wrapper
    /// rather than a wrapper around an empty value. For example, an entity with modelName but no
    /// stepping gives ModelName a NullableString built from GetStringProperty, and leaves Stepping
    /// null. Only the three core and thread counts go through GetDefaultProperty into
    /// NullableInt64. Clock speeds, cache sizes and bogoMips stay strings, and lastChanged passes
    /// through GetDateTimeProperty into a NullableString.
    /// </summary>
    private static LinuxPhysicalProcessor DynamicToLinuxPhysicalProcessor (dynamic entity) =>
        new LinuxPhysicalProcessor
        {
            LinuxPhysicalProcessorId = TypesMapper.CheckFieldExists (entity, nameof(entity.linuxPhysicalProcessorId))
                                           ? new NullableString { Data = TypesMapper.GetStringProperty (entity.linuxPhysicalProcessorId, nameof(entity.linuxPhysicalProcessorId)) }
                                           : null,
            ModelName = TypesMapper.CheckFieldExists (entity, nameof(entity.modelName))
                            ? new NullableString { Data = TypesMapper.GetStringProperty (entity.modelName, nameof(entity.modelName)) }
                            : null,
            ModelType = TypesMapper.CheckFieldExists (entity, nameof(entity.modelType))
                            ? new NullableString { Data = TypesMapper.GetStringProperty (entity.modelType, nameof(entity.modelType)) }
                            : null,
            Stepping = TypesMapper.CheckFieldExists (entity, nameof(entity.stepping))
                           ? new NullableString { Data = TypesMapper.GetStringProperty (entity.stepping, nameof(entity.stepping)) }
                           : null,
            Manufacturer = TypesMapper.CheckFieldExists (entity, nameof(entity.manufacturer))
                               ? new NullableString { Data = TypesMapper.GetStringProperty (entity.manufacturer, nameof(entity.manufacturer)) }
                               : null,
            Family = TypesMapper.CheckFieldExists (entity, nameof(entity.family))
                         ? new NullableString { Data = TypesMapper.GetStringProperty (entity.family, nameof(entity.family)) }
                         : null,
            Architecture = TypesMapper.CheckFieldExists (entity, nameof(entity.architecture))
                               ? new NullableString { Data = TypesMapper.GetStringProperty (entity.architecture, nameof(entity.architecture)) }
                               : null,
            OpModes = TypesMapper.CheckFieldExists (entity, nameof(entity.opModes))
                          ? new NullableString { Data = TypesMapper.GetStringProperty (entity.opModes, nameof(entity.opModes)) }
                          : null,
            NumberOfPhysicalCores = TypesMapper.CheckFieldExists (entity, nameof(entity.numberOfPhysicalCores))
                                        ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty (entity.numberOfPhysicalCores, nameof(entity.numberOfPhysicalCores)) }
                                        : null,
            ThreadsPerPhysicalCore = TypesMapper.CheckFieldExists (entity, nameof(entity.threadsPerPhysicalCore))
                                         ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty (entity.threadsPerPhysicalCore, nameof(entity.threadsPerPhysicalCore)) }
                                         : null,
            NumberOfLogicalCores = TypesMapper.CheckFieldExists (entity, nameof(entity.numberOfLogicalCores))
                                       ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty (entity.numberOfLogicalCores, nameof(entity.numberOfLogicalCores)) }
                                       : null,
            CurrentClockSpeed = TypesMapper.CheckFieldExists (entity, nameof(entity.currentClockSpeed))
                                    ? new NullableString { Data = TypesMapper.GetStringProperty (entity.currentClockSpeed, nameof(entity.currentClockSpeed)) }
                                    : null,
            MinimumClockSpeed = TypesMapper.CheckFieldExists (entity, nameof(entity.minimumClockSpeed))
                                    ? new NullableString { Data = TypesMapper.GetStringProperty (entity.minimumClockSpeed, nameof(entity.minimumClockSpeed)) }
                                    : null,
            MaximumClockSpeed = TypesMapper.CheckFieldExists (entity, nameof(entity.maximumClockSpeed))
                                    ? new NullableString { Data = TypesMapper.GetStringProperty (entity.maximumClockSpeed, nameof(entity.maximumClockSpeed)) }
                                    : null,
            BogoMips = TypesMapper.CheckFieldExists (entity, nameof(entity.bogoMips))
                           ? new NullableString { Data = TypesMapper.GetStringProperty (entity.bogoMips, nameof(entity.bogoMips)) }
                           : null,
            AddressSizes = TypesMapper.CheckFieldExists (entity, nameof(entity.addressSizes))
                               ? new NullableString { Data = TypesMapper.GetStringProperty (entity.addressSizes, nameof(entity.addressSizes)) }
                               : null,
            L1DCacheSize = TypesMapper.CheckFieldExists (entity, nameof(entity.l1dCacheSize))
                               ? new NullableString { Data = TypesMapper.GetStringProperty (entity.l1dCacheSize, nameof(entity.l1dCacheSize)) }
                               : null,
            L1ICacheSize = TypesMapper.CheckFieldExists (entity, nameof(entity.l1iCacheSize))
                               ? new NullableString { Data = TypesMapper.GetStringProperty (entity.l1iCacheSize, nameof(entity.l1iCacheSize)) }
                               : null,
            L2CacheSize = TypesMapper.CheckFieldExists (entity, nameof(entity.l2CacheSize))
                              ? new NullableString { Data = TypesMapper.GetStringProperty (entity.l2CacheSize, nameof(entity.l2CacheSize)) }
                              : null,
            L3CacheSize = TypesMapper.CheckFieldExists (entity, nameof(entity.l3CacheSize))
                              ? new NullableString { Data = TypesMapper.GetStringProperty (entity.l3CacheSize, nameof(entity.l3CacheSize)) }
                              : null,
            ByteOrder = TypesMapper.CheckFieldExists (entity, nameof(entity.byteOrder))
                            ? new NullableString { Data = TypesMapper.GetStringProperty (entity.byteOrder, nameof(entity.byteOrder)) }
                            : null,
            Virtualization = TypesMapper.CheckFieldExists (entity, nameof(entity.virtualization))
                                 ? new NullableString { Data = TypesMapper.GetStringProperty (entity.virtualization, nameof(entity.virtualization)) }
                                 : null,
            LastChanged = TypesMapper.CheckFieldExists (entity, nameof(entity.lastChanged))
                              ? new NullableString { Data = TypesMapper.GetDateTimeProperty (entity.lastChanged, nameof(entity.lastChanged)) }
                              : null
        };
}
