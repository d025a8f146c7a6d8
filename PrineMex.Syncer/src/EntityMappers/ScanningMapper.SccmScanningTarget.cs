/*
 * Builds a gRPC SccmScanningTarget message from a dynamic entity by copying its required fields as
 * they are and wrapping each optional field in a NullableString only when the entity has it.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.Scanning;
using Ralvorix.ScanningAPI.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// The six required fields are read with no existence check, so the entity must provide
        /// them in types the message setters accept.
        /// </summary>
        private static SccmScanningTarget DynamicToSccmScanningTarget(dynamic entity)
        {
            // When CheckFieldExists returns false, the optional property is left null rather than
            // set to an empty wrapper; lastScanned is read through GetDateTimeProperty and then
            // cast to string.
            var grpcSccmScanningTarget = new SccmScanningTarget()
            {
                ScanningTargetId = entity.scanningTargetId,
                ScheduleId = entity.scheduleId,
                ServerName = entity.serverName,
                Name = entity.name,
                Enabled = entity.enabled,
                LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetDateTimeProperty(entity, "lastScanned")
                }:null,
                ScanNow = entity.scanNow,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "description")
                }:null,
                ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "errorText")
                }:null,
                CloudId= TypesMapper.CheckFieldExists(entity, "cloudId") ? new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "cloudId")
                } : null,
            };
            return grpcSccmScanningTarget;
        }

    }
}
