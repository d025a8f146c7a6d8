// The list builders the mapper pieces call (AssetMapper.CertificateLocation.cs, .Share.cs, .Warranty.cs,
// .AwsSecurityGroup.cs, .AzureNetwork.cs, .Sqlserver.cs, .RootAdObject.cs) whose item mappers the
// pieces hold, built as the pieces' own list builders are (see AssetMapper.AwsLists.cs). The SQL Server
// cluster of AssetMapper.Sqlserver.cs's generation is built as the older one (AssetMapper.DeprecatedSqlServerCluster.cs) is, from this generation's node
// mapper; with no installKey in this generation it gets no key.
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// One item per record, kept in input order. An empty sequence gives an empty list.
    /// </summary>
    private static CertificateKeyUsageList DynamicToCertificateKeyUsageList(dynamic entities)
    {
        var result = new CertificateKeyUsageList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCertificateKeyUsage(e)));
        return result;
    }

    private static SharePermissionList DynamicToSharePermissionList(dynamic entities)
    {
        var result = new SharePermissionList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToSharePermission(e)));
        return result;
    }

    private static WarrantyDetailList DynamicToWarrantyDetailList(dynamic entities)
    {
        var result = new WarrantyDetailList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToWarrantyDetail(e)));
        return result;
    }

    private static AwsSecurityGroupPermissionList DynamicToAwsSecurityGroupPermissionList(dynamic entities, string installKey)
    {
        var result = new AwsSecurityGroupPermissionList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsSecurityGroupPermission(e, installKey)));
        return result;
    }

    private static AzureSubnetList DynamicToAzureSubnetList(dynamic entities, string installKey)
    {
        var result = new AzureSubnetList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAzureSubnet(e, installKey)));
        return result;
    }

    private static BitLockerRecoveryKeyList DynamicToBitLockerRecoveryKeyList(dynamic entities)
    {
        var result = new BitLockerRecoveryKeyList();
        IEnumerable<BitLockerRecoveryKey> keys = DynamicToBitLockerRecoveryKeys(entities);
        result.Items.Add(keys);
        return result;
    }

    private static SqlDatabaseList DynamicToSqlDatabaseList(dynamic entities)
    {
        var result = new SqlDatabaseList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToSqlDatabase(e)));
        return result;
    }

    private static SqlServerServiceList DynamicToSqlServerServiceList(dynamic entities)
    {
        var result = new SqlServerServiceList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToSqlServerService(e)));
        return result;
    }

    private static SqlServerCluster DynamicToSqlServerCluster(dynamic entity)
    {
        var result = new SqlServerCluster
        {
            Id = TypesMapper.CheckFieldExists(entity, "id") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.id, "id") } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null
        };
        if (TypesMapper.CheckFieldExists(entity, "sqlServerClusterNodes"))
        {
            var nodes = new SqlServerClusterNodeList();
            nodes.Items.Add(((IEnumerable<object>)entity.sqlServerClusterNodes).Select(e => DynamicToSqlServerClusterNode(e)));
            result.SqlServerClusterNodes = new NullableSqlServerClusterNodeList { Data = nodes };
        }
        return result;
    }
}
