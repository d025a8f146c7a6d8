/*
 * Wraps dynamic collections into list messages for AWS assets. Each element is mapped by the
 * matching single-item converter, and the results are appended to the message's Items, so an empty
 * collection yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static AwsSubnetIpv6CidrBlockList DynamicToAwsSubnetIpv6CidrBlockList(dynamic entities)
    {
        var result = new AwsSubnetIpv6CidrBlockList();
        // The cast requires entities to be enumerable at runtime. The lazy Select runs only as Add
        // consumes it, so a failure mapping any element surfaces here.
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsSubnetIpv6CidrBlock(e)));
        return result;
    }
    
    private static AwsVolumeList DynamicToAwsVolumeList(dynamic entities)
    {
        var result = new AwsVolumeList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsVolume(e)));
        return result;
    }

    private static AwsNetworkInterfaceList DynamicToAwsNetworkInterfaceList(dynamic entities)
    {
        var result = new AwsNetworkInterfaceList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsNetworkInterface(e)));
        return result;
    }
    
    private static AwsIpAddressList DynamicToAwsIpAddressList(dynamic entities)
    {
        var result = new AwsIpAddressList();
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsIpAddress(e)));
        return result;
    }
    
    private static AwsInstanceSecurityGroupList DynamicToAwsInstanceSecurityGroupList(dynamic entities, string installKey)
    {
        var result = new AwsInstanceSecurityGroupList();
        // Every security group receives the same installKey, while the other lists map elements
        // from their data alone.
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsInstanceSecurityGroup(e, installKey)));
        return result;
    }

    private static AwsTagList DynamicToAwsTagList(dynamic entities)
    {
        var result = new AwsTagList();
        // Items keeps the input order, so tags appear as the source enumerates them.
        result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToAwsTag(e)));
        return result;
    }
}
