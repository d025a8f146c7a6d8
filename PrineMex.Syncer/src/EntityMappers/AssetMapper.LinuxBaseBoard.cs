/*
 * Converts a dynamic entity into a Ralvorix.Asset.GRPC.LinuxBaseBoard message by copying eight
 * named fields, each read as a string through TypesMapper helpers.
 */
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Linq.Expressions;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes an untyped object, so field names are resolved at runtime; a property missing from
        /// the object is caught by the existence check rather than by the compiler.
        /// </summary>
        private static Ralvorix.Asset.GRPC.LinuxBaseBoard DynamicToLinuxBaseBoard(dynamic entity)
        {
            Ralvorix.Asset.GRPC.LinuxBaseBoard linuxBaseBoard = new();
            // Each field follows one pattern: if CheckFieldExists finds the key, the value from
            // GetStringProperty is wrapped in a NullableString, otherwise the field is set to
            // null, so absent keys stay distinguishable from present ones.
            linuxBaseBoard.LinuxBaseBoardId =
            TypesMapper.CheckFieldExists(entity, "linuxBaseBoardId") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.linuxBaseBoardId, "linuxBaseBoardId") } : null;
            linuxBaseBoard.ProductName =
            TypesMapper.CheckFieldExists(entity, "productName") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.productName, "productName") } : null;
            linuxBaseBoard.Manufacturer =
            TypesMapper.CheckFieldExists(entity, "manufacturer") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") } : null;
            linuxBaseBoard.Version =
            TypesMapper.CheckFieldExists(entity, "version") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null;
            linuxBaseBoard.SerialNumber =
            TypesMapper.CheckFieldExists(entity, "serialNumber") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber") } : null;
            linuxBaseBoard.Locationinchassis =
            TypesMapper.CheckFieldExists(entity, "locationinchassis") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.locationinchassis, "locationinchassis") } : null;
            linuxBaseBoard.Type =
            TypesMapper.CheckFieldExists(entity, "type") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null;
            // lastChanged is handled as text like the other fields, with no date parsing here.
            linuxBaseBoard.LastChanged =
            TypesMapper.CheckFieldExists(entity, "lastChanged") ?
            new NullableString()
            { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null;
            // Returns the message even when every field is null.
            return linuxBaseBoard;
        }
    }
}
