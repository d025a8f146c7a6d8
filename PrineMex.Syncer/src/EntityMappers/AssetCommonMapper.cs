// The mapper of the AssetCommon context (AssetCommonStage and the AssetCommon context call it), as ScanningMapper is:
// the request with the headers (AssetMapper's) and the one entity its name chooses, each field from the schema
// property of the same name (Ralvorix.Model.AssetCommon).
using PrineMex.Syncer.GrpcSender;
using Ralvorix.AssetCommon.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    internal static class AssetCommonMapper
    {
        public static SendOneRequest GetDefaultEntity(GrpcHeadersData headersData)
        {
            var request = new SendOneRequest();
            if (headersData != null)
                request.Headers = AssetMapper.ParseHeader(headersData);
            return request;
        }

        public static SendOneRequest DynamicToEntityRequest(object entity, string entityName, GrpcHeadersData headersData)
        {
            return DynamicToEntityRequest(entity, entityName, headersData?.InstallKey, headersData?.ClientKey, headersData);
        }

        public static SendOneRequest DynamicToEntityRequest(object entity, string entityName, string installKey, string clientKey, GrpcHeadersData headersData = null)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            var request = GetDefaultEntity(headersData);
            request.EntityName = entityName;
            switch (entityName)
            {
                case "AssetGroup":
                    request.AssetGroup = new AssetGroup
                    {
                        AssetGroupId = TypesMapper.GetDefaultProperty<int>(entity, "assetGroupId"),
                        Name = GetNullableString(entity, "name"),
                        Builtin = TypesMapper.GetDefaultProperty<bool>(entity, "builtin"),
                        Dynamic = TypesMapper.GetDefaultProperty<bool>(entity, "dynamic")
                    };
                    break;
                case "AssetType":
                    request.AssetType = new AssetType
                    {
                        AssetTypeId = TypesMapper.GetDefaultProperty<int>(entity, "assetTypeId"),
                        AssetTypename = GetNullableString(entity, "assetTypename"),
                        AssetTypeIcon10 = GetNullableString(entity, "assetTypeIcon10"),
                        AssetTypeIcon16 = GetNullableString(entity, "assetTypeIcon16"),
                        AssetTypeIcon48 = GetNullableString(entity, "assetTypeIcon48"),
                        CloudId = GetNullableString(entity, "cloudId")
                    };
                    break;
                case "WaitTime":
                    request.WaitTime = new WaitTime
                    {
                        CfgCode = TypesMapper.GetDefaultProperty<int>(entity, "cfgCode"),
                        CfgName = GetNullableString(entity, "cfgName"),
                        Name = GetNullableString(entity, "name"),
                        Minutes = TypesMapper.GetDefaultProperty<double>(entity, "minutes"),
                        WaitDays = TypesMapper.GetDefaultProperty<int>(entity, "waitDays"),
                        AllowDifference = TypesMapper.GetDefaultProperty<bool>(entity, "allowDifference"),
                        ScanItemMode = TypesMapper.GetDefaultProperty<int>(entity, "scanItemMode"),
                        TrackChanges = GetNullableString(entity, "trackChanges")
                    };
                    break;
            }
            return request;
        }

        private static NullableString GetNullableString(object entity, string propertyName)
        {
            return TypesMapper.CheckFieldExists(entity, propertyName) ? new NullableString { Data = TypesMapper.GetStringProperty(entity, propertyName) } : null;
        }
    }
}
