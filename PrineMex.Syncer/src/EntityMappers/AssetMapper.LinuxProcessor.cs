/*
 * Converts a dynamically typed entity into an Asset.GRPC.LinuxProcessor message as one piece of
 * the partial AssetMapper class. Each of the fourteen output fields is read from a camelCase key
 * on the entity through TypesMapper, and no state is shared between calls. Every value, including
 * speeds, voltage and lastChanged, is carried across as text, with no parsing or unit conversion.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Configuration.GRPC;
using System.Runtime.CompilerServices;
using ASGRPC = Ralvorix.Asset.GRPC;
using CSGRPC = Ralvorix.Configuration.GRPC;
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member lookups and the string casts below bind at run time; a
        /// value that cannot convert to string fails there rather than at compile time.
        /// </summary>
        private static Asset.GRPC.LinuxProcessor DynamicToLinuxProcessor(dynamic entity)
        {
            // Each field follows one pattern: when CheckFieldExists reports the key, its string is
            // wrapped in a NullableString; otherwise the field is left null, so a missing key
            // stays distinct from a key whose value is empty. For example, an entity with only
            // "socket" gives a message where Socket is set and the other thirteen fields are null.
            var linuxProcessor = new Asset.GRPC.LinuxProcessor
            {
                LinuxProcessorId = TypesMapper.CheckFieldExists(entity, "linuxProcessorId")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "linuxProcessorId") }
                    : null,

                Socket = TypesMapper.CheckFieldExists(entity, "socket")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "socket") }
                    : null,

                Type = TypesMapper.CheckFieldExists(entity, "type")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "type") }
                    : null,

                Family = TypesMapper.CheckFieldExists(entity, "family")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "family") }
                    : null,

                Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "manufacturer") }
                    : null,

                ProcessorId = TypesMapper.CheckFieldExists(entity, "processorId")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "processorId") }
                    : null,

                Version = TypesMapper.CheckFieldExists(entity, "version")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "version") }
                    : null,

                Voltage = TypesMapper.CheckFieldExists(entity, "voltage")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "voltage") }
                    : null,

                ExternalClock = TypesMapper.CheckFieldExists(entity, "externalClock")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "externalClock") }
                    : null,

                MaxSpeed = TypesMapper.CheckFieldExists(entity, "maxSpeed")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "maxSpeed") }
                    : null,

                CurrentSpeed = TypesMapper.CheckFieldExists(entity, "currentSpeed")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "currentSpeed") }
                    : null,

                Status = TypesMapper.CheckFieldExists(entity, "status")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "status") }
                    : null,

                SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "serialNumber") }
                    : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "lastChanged") }
                    : null,
            };

            // The message is returned as built, with no check of which fields were filled.
            return linuxProcessor;
        }
    }
}
