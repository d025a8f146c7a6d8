/*
 * Builds a gRPC CitrixVirtualBlockDevice message from a dynamic entity, one field at a time. Each
 * field is filled only when TypesMapper.CheckFieldExists reports the key on the entity; otherwise
 * that message field stays null. String fields are read through TypesMapper.GetStringProperty into
 * NullableString wrappers, and flag fields through TypesMapper.GetDefaultProperty into
 * NullableBool wrappers.
 */
using Ralvorix.Model.Asset;
using System.Linq.Expressions;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Takes the entity as dynamic, so member reads such as entity.bootable are bound at runtime,
    /// and the result is cast to bool or string before use.
    /// </summary>
    private static Asset.GRPC.CitrixVirtualBlockDevice DynamicToDeprecatedCitrixVirtualBlockDevice(dynamic entity)
    {
        // All fields start unset, and each assignment below decides on its own whether to fill its
        // field.
        var gRPC_CitrixVirtualBlockDevice = new Asset.GRPC.CitrixVirtualBlockDevice();
        // The existence check comes first because the ternary reads
        // entity.citrixVirtualBlockDeviceId only in its true branch. A missing key is never
        // touched and yields null rather than a runtime member lookup. The key string also goes to
        // the helper alongside the value.
        gRPC_CitrixVirtualBlockDevice.CitrixVirtualBlockDeviceId = ((bool)TypesMapper.CheckFieldExists(entity, "citrixVirtualBlockDeviceId")) ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.citrixVirtualBlockDeviceId, "citrixVirtualBlockDeviceId") } : null;
        gRPC_CitrixVirtualBlockDevice.DiskImageId = ((bool)TypesMapper.CheckFieldExists(entity, "diskImageId")) ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.diskImageId, "diskImageId") } : null;
        // Flag fields follow the same pattern but use GetDefaultProperty. Its dynamic result is
        // cast to bool at runtime, so a value that does not convert to bool fails at this point
        // instead of mapping to a default.
        gRPC_CitrixVirtualBlockDevice.Bootable = ((bool)TypesMapper.CheckFieldExists(entity, "bootable")) ? new Asset.GRPC.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.bootable, "bootable") } : null;
        gRPC_CitrixVirtualBlockDevice.CurrentlyAttached = ((bool)TypesMapper.CheckFieldExists(entity, "currentlyAttached")) ? new Asset.GRPC.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.currentlyAttached, "currentlyAttached") } : null;
        gRPC_CitrixVirtualBlockDevice.Device = ((bool)TypesMapper.CheckFieldExists(entity, "device")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.device, "device")
        } : null;
        // The lowercase key "isempty" is matched exactly as written, and it maps to the Isempty
        // property.
        gRPC_CitrixVirtualBlockDevice.Isempty = ((bool)TypesMapper.CheckFieldExists(entity, "isempty")) ? new Asset.GRPC.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.isempty, "isempty") } : null;
        gRPC_CitrixVirtualBlockDevice.Mode = ((bool)TypesMapper.CheckFieldExists(entity, "mode")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.mode, "mode")
        } : null;
        // Each of the three QoS values, including the algorithm parameters and the list of
        // supported algorithms, is carried as one string.
        gRPC_CitrixVirtualBlockDevice.QosAlgorithmParameters = ((bool)TypesMapper.CheckFieldExists(entity, "qosAlgorithmParameters")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.qosAlgorithmParameters, "qosAlgorithmParameters")
        } : null;
        gRPC_CitrixVirtualBlockDevice.QosAlgorithmType = ((bool)TypesMapper.CheckFieldExists(entity, "qosAlgorithmType")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.qosAlgorithmType, "qosAlgorithmType")
        } : null;
        gRPC_CitrixVirtualBlockDevice.QosSupportedAlgorithms = ((bool)TypesMapper.CheckFieldExists(entity, "qosSupportedAlgorithms")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.qosSupportedAlgorithms, "qosSupportedAlgorithms")
        } : null;
        // The key "runTimeProperTies" keeps its unusual casing, both in the existence check and in
        // the member read.
        gRPC_CitrixVirtualBlockDevice.RunTimeProperTies = ((bool)TypesMapper.CheckFieldExists(entity, "runTimeProperTies")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.runTimeProperTies, "runTimeProperTies")
        } : null;
        // StatusCode is carried as a string, not a number, through GetStringProperty.
        gRPC_CitrixVirtualBlockDevice.StatusCode = ((bool)TypesMapper.CheckFieldExists(entity, "statusCode")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.statusCode, "statusCode")
        } : null;
        gRPC_CitrixVirtualBlockDevice.StatusDetails = ((bool)TypesMapper.CheckFieldExists(entity, "statusDetails")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.statusDetails, "statusDetails")
        } : null;
        gRPC_CitrixVirtualBlockDevice.StorageLock = ((bool)TypesMapper.CheckFieldExists(entity, "storageLock")) ? new Asset.GRPC.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.storageLock, "storageLock") } : null;
        gRPC_CitrixVirtualBlockDevice.Type = ((bool)TypesMapper.CheckFieldExists(entity, "type")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.type, "type")
        } : null;
        // The two wrapper types come from different namespaces. NullableBool is from Asset.GRPC,
        // while NullableString is from Ralvorix.Stream.GRPC.
        gRPC_CitrixVirtualBlockDevice.Unpluggable = ((bool)TypesMapper.CheckFieldExists(entity, "unpluggable")) ? new Asset.GRPC.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.unpluggable, "unpluggable") } : null;
        gRPC_CitrixVirtualBlockDevice.UserDevice = ((bool)TypesMapper.CheckFieldExists(entity, "userDevice")) ? new Ralvorix.Stream.GRPC.NullableString
        {
            Data = (string)TypesMapper.GetStringProperty(entity.userDevice, "userDevice")
        } : null;
        // The message is returned with null in every field whose key was absent. Callers can
        // therefore tell a missing value apart from a false or empty one.
        return gRPC_CitrixVirtualBlockDevice;
    }
}
