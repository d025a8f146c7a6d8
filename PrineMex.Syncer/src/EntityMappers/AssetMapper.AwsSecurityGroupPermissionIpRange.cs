/*
 * Maps one dynamic record to an AwsSecurityGroupPermissionIpRange message, using installKey to
 * build its keys. Each field is copied into a NullableString only when the record has it, so
 * absent fields stay null rather than empty. After the fields are copied, key fields are derived
 * from the mapped ids through KeyMapper.BuildKey.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static AwsSecurityGroupPermissionIpRange DynamicToAwsSecurityGroupPermissionIpRange(dynamic entity, string installKey)
    {
          // Every field follows one pattern: check that it exists on the entity, then read it.
          // lastChanged is read as a date-time but stored, like the rest, in a NullableString.
          var result = new AwsSecurityGroupPermissionIpRange
          {
              
            AwsSecurityGroupPermissionIpRangeId = TypesMapper.CheckFieldExists(entity, "awsSecurityGroupPermissionIpRangeId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupPermissionIpRangeId, "awsSecurityGroupPermissionIpRangeId") } : null,
            
              
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")  } : null,
            
            
            
              
            CidrIp = TypesMapper.CheckFieldExists(entity, "cidrIp") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cidrIp, "cidrIp") } : null,
            
              
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
            
              
            AwsSecurityGroupPermissionId = TypesMapper.CheckFieldExists(entity, "awsSecurityGroupPermissionId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupPermissionId, "awsSecurityGroupPermissionId") } : null,
          };
          
          // The key is built from the already mapped id, the type name and installKey.
          result.AwsSecurityGroupPermissionIpRangeKey = new NullableString { Data = KeyMapper.BuildKey(result.AwsSecurityGroupPermissionIpRangeId.Data,"AwsSecurityGroupPermissionIpRange",installKey) };
          // The parent permission is optional, so its key is set only when the record has a
          // permission id; otherwise AwsSecurityGroupPermissionKey stays unset.
          if (result.AwsSecurityGroupPermissionId != null)
          {
              result.AwsSecurityGroupPermissionKey = new NullableString { Data = KeyMapper.BuildKey(result.AwsSecurityGroupPermissionId.Data,"AwsSecurityGroupPermission" ,installKey) };
          }
          return result;
      }
      
}
