/*
 * Builds a gRPC Process message from a dynamic entity, filling each of seven keys only when
 * TypesMapper.CheckFieldExists reports it and leaving that property null otherwise.
 */
using Stream = Ralvorix.Stream;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, accesses such as entity.processId bind at run time, and each
        /// one runs only after its existence check passes.
        /// </summary>
        private static Process DynamicToProcess(dynamic entity)
        {
            // ThreadCount is the only numeric field, a NullableFloat filled by GetDefaultProperty;
            // the other six are NullableString values filled by GetStringProperty.
            Process gProcess = new Process()
            {
                ProcessId = TypesMapper.CheckFieldExists(entity, "processId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.processId, "processId") } : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
                CommandLine = TypesMapper.CheckFieldExists(entity, "commandLine") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.commandLine, "commandLine") } : null,
                ExecutablePath = TypesMapper.CheckFieldExists(entity, "executablePath") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.executablePath, "executablePath") } : null,
                ThreadCount = TypesMapper.CheckFieldExists(entity, "threadCount") ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.threadCount, "threadCount") } : null,
                PriorityId = TypesMapper.CheckFieldExists(entity, "priorityId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.priorityId, "priorityId") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null,
            };

            // An entity with none of the keys still yields a Process, with every property null.
            return gProcess;
        }
    }
}
