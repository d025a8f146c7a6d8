/*
 * Builds a gRPC LinuxSystem message from a dynamically typed entity, as one private part of the
 * static AssetMapper partial class. A single method reads nineteen named keys off the entity and
 * wraps each one that is present in a NullableString. It relies on TypesMapper both to test
 * whether a key exists and to turn its value into a string. Nothing is stored between calls, so
 * there is no required call order.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using PrineMex.Logging;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Threading.Channels;
using static System.Net.Mime.MediaTypeNames;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes the entity as dynamic, so every member read below is bound at run time and a
        /// misspelled key still compiles; each string literal must match the incoming member name
        /// exactly, including case, as kerneLrelease does here. For example, an entity carrying
        /// only uuid and serial yields a message whose Uuid and Serial hold wrappers and whose
        /// other seventeen properties stay null.
        /// </summary>
        private static Ralvorix.Asset.GRPC.LinuxSystem DynamicToLinuxSystem(dynamic entity)
        {
            // Each property follows one pattern: the existence check runs first, and only when it
            // passes is the member read and handed, with its key name, to GetStringProperty, so an
            // absent key is never read through the dynamic binder. A missing key leaves the
            // property null rather than holding an empty wrapper, which lets a receiver tell an
            // absent field from a present one. Time-like keys such as wakeupTime and lastChanged
            // are carried as strings too, with no parsing here.
            return new Ralvorix.Asset.GRPC.LinuxSystem
            {
                LinuxSystemId = TypesMapper.CheckFieldExists(entity, "linuxSystemId")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.linuxSystemId, "linuxSystemId") }
                    : null,
                Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") }
                    : null,
                ProductName = TypesMapper.CheckFieldExists(entity, "productName")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.productName, "productName") }
                    : null,
                Version = TypesMapper.CheckFieldExists(entity, "version")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") }
                    : null,
                Serial = TypesMapper.CheckFieldExists(entity, "serial")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serial, "serial") }
                    : null,
                Uuid = TypesMapper.CheckFieldExists(entity, "uuid")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.uuid, "uuid") }
                    : null,
                WakeupTime = TypesMapper.CheckFieldExists(entity, "wakeupTime")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.wakeupTime, "wakeupTime") }
                    : null,
                BootStatus = TypesMapper.CheckFieldExists(entity, "bootStatus")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.bootStatus, "bootStatus") }
                    : null,
                NetworkNodeHostName = TypesMapper.CheckFieldExists(entity, "networkNodeHostName")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.networkNodeHostName, "networkNodeHostName") }
                    : null,
                KernelName = TypesMapper.CheckFieldExists(entity, "kernelName")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.kernelName, "kernelName") }
                    : null,
                KerneLrelease = TypesMapper.CheckFieldExists(entity, "kerneLrelease")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.kerneLrelease, "kerneLrelease") }
                    : null,
                KernelVersion = TypesMapper.CheckFieldExists(entity, "kernelVersion")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.kernelVersion, "kernelVersion") }
                    : null,
                MachineHardwareName = TypesMapper.CheckFieldExists(entity, "machineHardwareName")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.machineHardwareName, "machineHardwareName") }
                    : null,
                ProcessorType = TypesMapper.CheckFieldExists(entity, "processorType")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.processorType, "processorType") }
                    : null,
                HardwarePlatform = TypesMapper.CheckFieldExists(entity, "hardwarePlatform")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.hardwarePlatform, "hardwarePlatform") }
                    : null,
                OperatingSystem = TypesMapper.CheckFieldExists(entity, "operatingSystem")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.operatingSystem, "operatingSystem") }
                    : null,
                OsRelease = TypesMapper.CheckFieldExists(entity, "osRelease")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.osRelease, "osRelease") }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                    : null,
                SystemSku = TypesMapper.CheckFieldExists(entity, "systemSku")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.systemSku, "systemSku") }
                    : null
            };
        }
    }
}
