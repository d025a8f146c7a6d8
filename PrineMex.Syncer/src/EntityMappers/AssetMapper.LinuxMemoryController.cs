/*
 * Builds a LinuxMemoryController message from a dynamic entity by copying ten named fields, one by
 * one. For each field, TypesMapper.CheckFieldExists tests for the key, and only then is the value
 * read with TypesMapper.GetStringProperty and wrapped in a NullableString. Absent keys leave the
 * matching property at its default. The Stream alias resolves Stream.GRPC.NullableString under
 * Ralvorix.Stream.
 */
using Stream = Ralvorix.Stream;
using Ralvorix.Asset.GRPC;
using Newtonsoft.Json;
using System.Dynamic;
using Ralvorix.Sync.GRPC;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        /// <summary>
        /// Every member access on the dynamic entity binds at run time.
        /// </summary>
        private static LinuxMemoryController DynamicToLinuxMemoryController(dynamic entity)
        {
            // Each block below fills at most one property and reads nothing the others write, so
            // the blocks can run in any order.
            var linuxMemoryController = new LinuxMemoryController();

            if (TypesMapper.CheckFieldExists(entity, "linuxMemoryControllerId"))
            {
                // The cast fixes the dynamic result to string before it is assigned to Data. For
                // example, an entity holding only linuxMemoryControllerId "abc" gives
                // LinuxMemoryControllerId.Data "abc" and leaves the other nine properties at their
                // defaults.
                linuxMemoryController.LinuxMemoryControllerId = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "linuxMemoryControllerId")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "supportedInterleave"))
            {
                linuxMemoryController.SupportedInterleave = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "supportedInterleave")
                };
            }

            // The key is "currentInterLeave", with a capital L, unlike "supportedInterleave"
            // above, and the lookup uses exactly this string.
            if (TypesMapper.CheckFieldExists(entity, "currentInterLeave"))
            {
                linuxMemoryController.CurrentInterLeave = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "currentInterLeave")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "maxMemoryModuleSize"))
            {
                linuxMemoryController.MaxMemoryModuleSize = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "maxMemoryModuleSize")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "maxTotalMemorySize"))
            {
                linuxMemoryController.MaxTotalMemorySize = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "maxTotalMemorySize")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "supportedSpeeds"))
            {
                linuxMemoryController.SupportedSpeeds = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "supportedSpeeds")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "supportedMemTypes"))
            {
                linuxMemoryController.SupportedMemTypes = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "supportedMemTypes")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "memoryModuleVoltage"))
            {
                linuxMemoryController.MemoryModuleVoltage = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "memoryModuleVoltage")
                };
            }

            // The key "numberOfslots" is used as written, and the slot count stays a string rather
            // than a number.
            if (TypesMapper.CheckFieldExists(entity, "numberOfslots"))
            {
                linuxMemoryController.NumberOfslots = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "numberOfslots")
                };
            }

            // lastChanged is copied as a string, with no parsing or date conversion.
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                linuxMemoryController.LastChanged = new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "lastChanged")
                };
            }
            // The message is returned even when no key matched, and then it carries no field
            // values.
            return linuxMemoryController;
        }

    }
}
