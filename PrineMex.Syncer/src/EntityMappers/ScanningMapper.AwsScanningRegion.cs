/*
 * Builds a gRPC AwsScanningRegion message from a dynamically typed record. Required fields are
 * copied straight across. The four optional fields (lastscanned, description, errortext, cloudId)
 * are wrapped in NullableString only when the record carries them, with TypesMapper helpers
 * reading their values.
 */
using PrineMex.Syncer.EntityMappers;
using Ralvorix.Model.Scanning;

namespace PrineMex.Syncer.EntityMappers
{
    static partial class ScanningMapper
    {
        /// <summary>
        /// Members are bound at runtime on the dynamic argument, so a missing or mistyped required
        /// member such as awsRegionId surfaces only when this runs, not at compile time.
        /// </summary>
        private static Ralvorix.ScanningAPI.GRPC.AwsScanningRegion DynamicToAwsScanningRegion(dynamic entity)
        {
            // Each optional field is checked with CheckFieldExists first; when it is absent the
            // wrapper stays null, so a missing value remains distinguishable from an empty one.
            return new Ralvorix.ScanningAPI.GRPC.AwsScanningRegion
            {
                AwsScanningRegionId = entity.awsScanningRegionId,
                AwsRegionId = entity.awsRegionId,
                AwsScheduleId = entity.awsScheduleId,
                Enabled = entity.enabled,
                Lastscanned = TypesMapper.CheckFieldExists(entity, "lastscanned") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastscanned, "lastscanned")
                } : null,
                Scannow = entity.scannow,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.description, "description")
                } : null,
                Errortext = TypesMapper.CheckFieldExists(entity, "errortext") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.errortext, "errortext")
                } : null,
                Asserverid = entity.asserverid,
                CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId")
                } : null,
            };
        }


    }
}
