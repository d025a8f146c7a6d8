using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
// using Ralvorix.Utility; (no file holds this name)
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Security.Cryptography;
// using static Ralvorix.Asset.GRPC.AssetAssembly.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsCluster.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsEc2.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsElb.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsRds.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsS3.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsSecurityGroup.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.AwsVpc.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.EntraIDUser.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.Monitor.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.MonitorComputer.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.NetworkWebsite.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.Openstack.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackFlavor.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackHost.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackImage.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackNetwork.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackOrgUnit.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackPort.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackProject.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackRole.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackSecurityGroup.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackServer.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackSubnet.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackUser.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.OpenstackVolume.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VhdHistoryEvent.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VhdLumDevice.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VhdType.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenter.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterComputer.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterHost.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterResourcePool.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterScaleUnit.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterScaleUnitStamp.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterSubscription.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterTenant.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterVirtualMachine.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterVirtualMachineSnapshot.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterVirtualSwitch.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.VirtualDatacenterVolume.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.WmiEncryptableVolume.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.WmiLogonSession.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.WmiSql.Types; (no file holds this name)
// using static Ralvorix.Asset.GRPC.Workspace.Types; (no file holds this name)
using AssetService = Ralvorix.Asset.GRPC.Asset;
// using DuplicateBehaviour = Ralvorix.Model.Asset.DuplicateBehaviour; (no file holds this name)
// using Properties = Ralvorix.Asset.GRPC.Asset.Types.Properties; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Maps one loosely typed security group permission record to its transfer message. Field names
    /// are looked up in camelCase exactly as written.
    /// </summary>
    private static AwsSecurityGroupPermission DynamicToAwsSecurityGroupPermission(dynamic entity, string installKey)
    {
        var returnValue = new AwsSecurityGroupPermission();

        // Each field is set only when the dynamic record carries it. An absent field leaves the
        // wrapper null rather than holding a default value, so the receiver can tell "not
        // reported" from an empty or zero value.
        returnValue.AwsSecurityGroupPermissionId = TypesMapper.CheckFieldExists(entity, "awsSecurityGroupPermissionId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupPermissionId, "awsSecurityGroupPermissionId") } : null;
        // The change time travels as a string inside NullableString; GetDateTimeProperty supplies
        // that string form.
        returnValue.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
        // The direction flag is wrapped in NullableBool, so a missing field stays null and is not
        // read as outbound.
        returnValue.IsInbound = TypesMapper.CheckFieldExists(entity, "isInbound") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isInbound, "isInbound") } : null;
        // Port bounds use a 64-bit wrapper. Both ends are mapped independently, so a record may
        // carry one bound without the other.
        returnValue.FromPort = TypesMapper.CheckFieldExists(entity, "fromPort") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.fromPort, "fromPort") } : null;
        returnValue.ToPort = TypesMapper.CheckFieldExists(entity, "toPort") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.toPort, "toPort") } : null;
        returnValue.IpProtocol = TypesMapper.CheckFieldExists(entity, "ipProtocol") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ipProtocol, "ipProtocol") } : null;

        // The key is built from the permission id read above, so this step must stay after that
        // assignment. A record without "awsSecurityGroupPermissionId" leaves that wrapper null,
        // and dereferencing it here throws. The type name and install key go into the key
        // alongside the id, so equal ids of other asset types or installations get separate keys.
        returnValue.AwsSecurityGroupPermissionKey = new NullableString { Data = KeyMapper.BuildKey(returnValue.AwsSecurityGroupPermissionId.Data, "AwsSecurityGroupPermission", installKey) };

        return returnValue;
    }
}
