/*
 * Builds an IntuneV2ScanningTarget message from a dynamic entity: required fields are copied
 * directly, and each optional field is wrapped in a NullableString only when TypesMapper reports
 * it present, leaving absent ones null.
 */
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
  /// <summary>
  /// Required members are read straight off the dynamic object. Optional lastScanned goes through
  /// GetDateTimeProperty, and the other optional fields through GetStringProperty, each given its
  /// field name.
  /// </summary>
  private static IntuneV2ScanningTarget DynamicToIntuneV2ScanningTarget(dynamic entity) =>
    new()
    {
      ScanningTargetId = entity.scanningTargetId,
      ScheduleId = entity.scheduleId,
      ServerName = entity.serverName,
      Name = entity.name,
      Enabled = entity.enabled,
      LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned") } : null,
      ScanNow = entity.scanNow,
      Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
      ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorText, "errorText") } : null,
      CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
    };
}
