/*
 * Turns a dynamic entity into a CitrixVirtualBlockDevice message, one property at a time. Each key
 * is tested with TypesMapper.CheckFieldExists. A present key is wrapped in a nullable wrapper. An
 * absent key leaves the property null, so a missing field stays apart from a field holding a
 * default. Flag-like keys are read through GetDefaultProperty and text keys through
 * GetStringProperty. The nested virtualDiskImage goes to DynamicToCitrixVirtualDiskImage, which
 * belongs to the same partial AssetMapper class. The two aliases fix the namespace each wrapper
 * name comes from, so the wrappers here do not share one namespace.
 */
using Ralvorix.Asset.GRPC;
using System.Linq.Expressions;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, every member read is bound at run time. Each member is read
        /// only inside the true branch of its own CheckFieldExists test, and the tested key matches
        /// the member name, so an absent key is never read. The key name is also passed as the
        /// second argument to the getter. When adding a field, keep these three spellings
        /// identical, including unusual ones such as runTimeProperTies.
        /// </summary>
        private static CitrixVirtualBlockDevice DynamicToCitrixVirtualBlockDevice(dynamic entity)
        {
            // The object initializer runs its assignments in written order, each on its own. For
            // example, an entity that carries only device = "xvda" gives a Device wrapper whose
            // Data comes from GetStringProperty. Every other property, including VirtualDiskImage,
            // stays null.
            var result = new CitrixVirtualBlockDevice()
            {
                Bootable = TypesMapper.CheckFieldExists(entity, "bootable")
                    ? new NullableBool()
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.bootable, "bootable")
                    }
                    : null,
                CurrentlyAttached = TypesMapper.CheckFieldExists(entity, "currentlyAttached")
                    ? new NullableBool()
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.currentlyAttached, "currentlyAttached")
                    }
                    : null,
                Device = TypesMapper.CheckFieldExists(entity, "device")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.device, "device")
                    }
                    : null,
                Isempty = TypesMapper.CheckFieldExists(entity, "isempty")
                    ? new NullableBool()
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.isempty, "isempty")
                    }
                    : null,
                Mode = TypesMapper.CheckFieldExists(entity, "mode")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.mode, "mode")
                    }
                    : null,
                QosAlgorithmParameters = TypesMapper.CheckFieldExists(entity, "qosAlgorithmParameters")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.qosAlgorithmParameters, "qosAlgorithmParameters")
                    }
                    : null,
                QosAlgorithmType = TypesMapper.CheckFieldExists(entity, "qosAlgorithmType")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.qosAlgorithmType, "qosAlgorithmType")
                    }
                    : null,
                QosSupportedAlgorithms = TypesMapper.CheckFieldExists(entity, "qosSupportedAlgorithms")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.qosSupportedAlgorithms, "qosSupportedAlgorithms")
                    }
                    : null,
                RunTimeProperTies = TypesMapper.CheckFieldExists(entity, "runTimeProperTies")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.runTimeProperTies, "runTimeProperTies")
                    }
                    : null,
                StatusCode = TypesMapper.CheckFieldExists(entity, "statusCode")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.statusCode, "statusCode")
                    }
                    : null,
                StatusDetails = TypesMapper.CheckFieldExists(entity, "statusDetails")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.statusDetails, "statusDetails")
                    }
                    : null,
                StorageLock = TypesMapper.CheckFieldExists(entity, "storageLock")
                    ? new NullableBool()
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.storageLock, "storageLock")
                    }
                    : null,
                Type = TypesMapper.CheckFieldExists(entity, "type")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.type, "type")
                    }
                    : null,
                Unpluggable = TypesMapper.CheckFieldExists(entity, "unpluggable")
                    ? new NullableBool()
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.unpluggable, "unpluggable")
                    }
                    : null,
                UserDevice = TypesMapper.CheckFieldExists(entity, "userDevice")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.userDevice, "userDevice")
                    }
                    : null,
                VirtualDiskImage = TypesMapper.CheckFieldExists(entity, "virtualDiskImage")
                    ? new NullableCitrixVirtualDiskImage()
                    {
                        Data = DynamicToCitrixVirtualDiskImage(entity.virtualDiskImage)
                    }
                    : null
            };

            // No check is made that any field was filled. An entity with none of the listed keys
            // still returns a non-null message whose properties are all null.
            return result;
        }
    }
}
