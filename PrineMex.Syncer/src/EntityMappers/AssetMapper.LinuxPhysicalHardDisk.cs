/*
 * Converts a dynamically typed entity into a LinuxPhysicalHardDisk gRPC message, as one part of
 * the partial AssetMapper class. It handles eleven fields the same way: it checks whether the key
 * exists with TypesMapper.CheckFieldExists. If the key exists, it reads the value with a typed
 * TypesMapper getter and wraps it in a nullable wrapper message. Otherwise it leaves the field
 * null. The Stream alias lets the string wrappers be written as Stream.GRPC.NullableString.
 */
using Stream = Ralvorix.Stream;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, the calls that pass it to TypesMapper are bound at runtime,
        /// and each call builds and returns a new message.
        /// </summary>
        private static LinuxPhysicalHardDisk DynamicToLinuxPhysicalHardDisk(dynamic entity)
        {
            var obj = new LinuxPhysicalHardDisk();
            // When a key is missing, the field is null rather than a wrapper around an empty
            // value, so receivers can tell a missing field apart from a value that is present.
            if(TypesMapper.CheckFieldExists(entity, "linuxPhysicalHardDiskId")){
                obj.LinuxPhysicalHardDiskId = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "linuxPhysicalHardDiskId")
                };
            }
            else
            {
                obj.LinuxPhysicalHardDiskId = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "name")){
                obj.Name = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "name")
                };
            }
            else
            {
                obj.Name = null;
            }
            // Size is read as a long through GetDefaultProperty<long>, not the string getter, and
            // is wrapped in NullableInt64, so its numeric type is fixed here.
            if(TypesMapper.CheckFieldExists(entity, "size")){
                obj.Size = new NullableInt64{
                    Data = TypesMapper.GetDefaultProperty<long>(entity, "size")
                };
            }
            else
            {
                obj.Size = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "state")){
                obj.State = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "state")
                };
            }
            else
            {
                obj.State = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "hctl")){
                obj.Hctl = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "hctl")
                };
            }
            else
            {
                obj.Hctl = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "majmin")){
                obj.Majmin = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "majmin")
                };
            }
            else
            {
                obj.Majmin = null;
            }
            // Hotplug is the only boolean field, and it goes through GetDefaultProperty<bool> into
            // a NullableBool wrapper.
            if(TypesMapper.CheckFieldExists(entity, "hotplug")){
                obj.Hotplug = new NullableBool{
                    Data = TypesMapper.GetDefaultProperty<bool>(entity, "hotplug")
                };
            }
            else
            {
                obj.Hotplug = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "model")){
                obj.Model = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "model")
                };
            }
            else
            {
                obj.Model = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "serial")){
                obj.Serial = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "serial")
                };
            }
            else
            {
                obj.Serial = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "vendor")){
                obj.Vendor = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "vendor")
                };
            }
            else
            {
                obj.Vendor = null;
            }
            if(TypesMapper.CheckFieldExists(entity, "rev")){
                obj.Rev = new Stream.GRPC.NullableString{
                    Data = TypesMapper.GetStringProperty(entity, "rev")
                };
            }
            else
            {
                obj.Rev = null;
            }
            // Each of the eleven fields is set before this point, either to a wrapper or to null.
            return obj;
        }
    }
}
