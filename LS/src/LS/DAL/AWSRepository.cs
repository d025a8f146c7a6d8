/*
 * Reads AWS inventory records (containers, instances, hosts, images, GPUs, volumes, subnets,
 * security groups, network interfaces, tags and regions) from SQL tables through the DB helper,
 * and deletes instance rows. Each read comes in one of two forms: typed model objects mapped from
 * rows by Utils, or raw DataTables whose column aliases act as display headers. Many typed reads
 * take a getAllFields flag that switches between every column and a short key-and-label list.
 * Security groups are built as a chain of queries (instance link, group, permissions, IP ranges),
 * and network interfaces can pull in their IP addresses. The class holds no state, so each call
 * runs its own queries and the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Data;
using LS.Models.AWS;

namespace LS.DAL
{

    /// <summary>
    /// Stateless data-access class: every method builds a parameterized statement and hands it to
    /// DB, so values never go into the SQL text.
    /// </summary>
    public class AwsRepository
    {
        #region Get
        /// <summary>
        /// Single-row lookup: returns the first mapped row or null when nothing matches. The LEFT
        /// OUTER JOIN still returns a container whose asset row is missing, with AssetName null.
        /// </summary>
        public AwsContainer GetAwsContainerByAssetId(int assetId)
        {
            var dt = DB.ExecuteDataset(@"SELECT tblAWSContainer.*, tblAssets.AssetName FROM tblAWSContainer LEFT OUTER JOIN tblAssets ON tblAssets.AssetId = tblAWSContainer.AssetId WHERE tblAWSContainer.AssetId = @AssetId", DB.NewDBParameter("@AssetId", assetId));

            if (dt.Rows.Count > 0)
                return Utils.DataRowToObject<AwsContainer>(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// Same shape as the asset lookup, but keyed on the container's own id.
        /// </summary>
        public AwsContainer GetAwsContainerByAwsContainerId(int awsContainerId)
        {
            var dt = DB.ExecuteDataset(@"SELECT tblAWSContainer.*, tblAssets.AssetName FROM tblAWSContainer LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = tblAWSContainer.AssetId WHERE AWSContainerId = @AWSContainerId", DB.NewDBParameter("@AWSContainerId", awsContainerId));

            if (dt.Rows.Count > 0)
                return Utils.DataRowToObject<AwsContainer>(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// With getAllFields true, only tblAWSContainer columns are selected, so AssetName is not
        /// in the result. The short form adds tblAssets.AssetName and uses DISTINCT to drop rows
        /// that come out identical after the join.
        /// </summary>
        public List<AwsContainer> GetAwsContainers(bool getAllFields)
        {
            // Each fragment brings its own leading and trailing spaces, so "SELECT" + "
            // tblAWSContainer.* " + "FROM ..." becomes valid SQL without extra separators.
            return Utils.DataTableToList<AwsContainer>(
                DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" tblAWSContainer.* " : @" DISTINCT tblAWSContainer.AWSContainerID, tblAWSContainer.VpcId, tblAWSContainer.RegionCode, tblAWSContainer.Region, tblAWSContainer.Type, tblAWSContainer.AssetID, tblAssets.AssetName ") + @"FROM tblAWSContainer LEFT OUTER JOIN tblAssets ON tblAssets.AssetId = tblAWSContainer.AssetId")
            );
        }

        /// <summary>
        /// Short form returns only ElasticGpuId, so other properties of each AwsElasticGpu are
        /// filled only when getAllFields is true.
        /// </summary>
        public List<AwsElasticGpu> GetAwsElasticGpusByAwsInstanceId(int awsInstanceId, bool getAllFields)
        {
            return Utils.DataTableToList<AwsElasticGpu>(
                DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" ElasticGpuId ") + @"FROM tblAWSElasticGpu WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId))
            );
        }

        /// <summary>
        /// Typed overload. The short form selects AwsHostId and HostId only. It is told apart from
        /// the DataTable overload below only by the extra bool argument.
        /// </summary>
        public AwsHost GetAwsHostByAwsHostId(int awsHostId, bool getAllFields)
        {
            var dt = DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" AwsHostId, HostId ") + @"FROM tblAwsHost WHERE AwsHostId = @AWSHostId", DB.NewDBParameter("@AWSHostId", awsHostId));

            if (dt.Rows.Count > 0)
                return Utils.DataRowToObject<AwsHost>(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// DataTable overload: always selects every column and returns the table unmapped, empty
        /// when the id has no row.
        /// </summary>
        public DataTable GetAwsHostByAwsHostId(int awsHostId)
        {
            var dt = DB.ExecuteDataset(@"SELECT * FROM tblAWSHost WHERE AwsHostId = @AWSHostId", DB.NewDBParameter("@AWSHostId", awsHostId));
            return dt;
        }

        /// <summary>
        /// Raw-table counterpart of the typed AMI lookup further down, always with all columns.
        /// </summary>
        public DataTable GetAwsAmiByAwsAmiId(int awsAmiId)
        {
            var dt = DB.ExecuteDataset(@"SELECT * FROM tblAWSAmi WHERE AWSAmiId = @AWSAmiId", DB.NewDBParameter("@AWSAmiId", awsAmiId));
            return dt;
        }

        /// <summary>
        /// Returns AWSTagId along with the key and value. The narrower GetAwsTagsByAwsInstanceId
        /// near the end omits it. The two methods differ in name only by the case of "id". Key is
        /// bracketed because it is a reserved word in SQL Server.
        /// </summary>
        public DataTable GetAwsTagsByAwsInstanceid(int awsInstanceId)
        {
            var dt = DB.ExecuteDataset(@"SELECT AWSTagId, [Key], Value, LastChanged FROM tblAWSTag WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AwsInstanceId", awsInstanceId));
            return dt;
        }

        /// <summary>
        /// Flattened detail view of one asset. It starts from tblAssets, so an asset without an AWS
        /// instance still yields one row with the AWS columns null. The GPU and product-code joins
        /// multiply rows: an instance with 2 GPUs and 3 product codes gives 6 joined rows. DISTINCT
        /// removes only rows that are identical in every selected column. The aliases are the
        /// column names callers read.
        /// </summary>
        public DataTable GetAwsInstanceByAssetId(int assetId)
        {
            var dt = DB.ExecuteDataset(@"SELECT DISTINCT tsysAssetTypes.AssetTypename AS[AssetType],
                tblAWSInstance.InstanceId AS[InstanceID],
                tblAWSInstance.State AS[InstanceState],
                tblAssetCustom.Manufacturer AS[Manufacturer],
                tblAWSInstance.InstanceType AS[Model],
                tblAWSInstance.Platform AS[Platform],
                tblAWSInstance.Architecture AS[Architecture],
                tblAWSInstance.Kernel AS[KernelID],
                tblAWSInstance.CoreCount AS[CoreCount],
                tblAWSInstance.ThreadsPerCore AS[ThreadsPerCore],
                tblAWSElasticGpu.ElasticGpuId AS[ElasticGPU],
                tblAWSElasticGpu.Type AS[ElasticGPUType],
                tblAWSElasticGpu.State AS[ElasticGPUState],
                tblAWSProductCode.ProductCodeId AS[ProductCode],
                tblAWSProductCode.ProductCodeType AS[ProductType],
                tblAWSInstance.CpuCredits AS[CPUCredits],
                tblAWSInstance.Region AS[Region],
                tblAWSInstance.AvailabilityZone AS[AvailabilityZone],
                tblAWSSubnet.SubnetId AS[Subnet],
				tblAWSContainer.VpcId AS[VPCID],
				tblAWSInstance.Environment,
				tblAWSInstance.Hypervisor,
				tblAWSInstance.InstanceProfileARN AS[InstanceProfileARN],
				tblAWSInstance.InstanceProfileId AS[InstanceProfileID],
				tblAWSInstance.KeyPairName AS[KeyPairName],
				tblAWSInstance.PublicDNSName AS[PublicDNSName],
				tblAWSInstance.PublicIPAddress AS[PublicIPAddress],
				tblAWSInstance.RootDeviceName AS[RootDeviceName],
				tblAWSInstance.RootDeviceType AS[RootDeviceType],
				tblAWSInstance.VirtualizationType AS[VirtualizationType],
				tblAWSInstance.GroupName AS[GroupName],
				tblAWSInstance.LifeCycle AS[LifeCycle]
                FROM tblAssets
                LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                LEFT OUTER JOIN tblAWSInstance ON tblAWSInstance.AssetId = tblAssets.AssetID
                LEFT OUTER JOIN tblAWSElasticGpu ON tblAWSElasticGpu.AWSInstanceId = tblAWSInstance.AWSInstanceId
                LEFT OUTER JOIN tblAWSProductCode ON tblAWSProductCode.AWSInstanceId = tblAWSInstance.AWSInstanceId
                LEFT OUTER JOIN tblAWSSubnet ON tblAWSSubnet.AWSSubnetId = tblAWSInstance.AWSSubnetId
				LEFT OUTER JOIN tblAWSContainer ON tblAWSContainer.AWSContainerId = tblAWSInstance.AWSContainerId
                WHERE tblAssets.AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId));
            // The table is returned as is; callers get every joined combination and must handle
            // more than one row per asset.
            return dt;
        }

        /// <summary>
        /// Typed overload; the short form keeps only the key and ImageId.
        /// </summary>
        public AwsAmi GetAwsAmiByAwsAmiId(int awsAmiId, bool getAllFields)
        {
            var dt = DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" AWSAmiId, ImageId ") + @"FROM tblAWSAmi WHERE AWSAmiId = @AWSAmiId", DB.NewDBParameter("@AWSAmiId", awsAmiId));

            if (dt.Rows.Count > 0)
                return Utils.DataRowToObject<AwsAmi>(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// If several instance rows share the asset id, only the first returned row is mapped; with
        /// no row the result is null.
        /// </summary>
        public AwsInstance GetAwsInstanceByAwsAssetId(int assetId)
        {
            var dt = DB.ExecuteDataset(@"SELECT * FROM tblAWSInstance WHERE AssetId = @AssetId", DB.NewDBParameter("@AssetId", assetId));

            if (dt.Rows.Count > 0)
                return Utils.DataRowToObject<AwsInstance>(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// Rows are sorted by region, then availability zone, then name. Asset columns (AssetName,
        /// LastSeen, LastTried) are added through a left join, so they are null for instances with
        /// no asset row.
        /// </summary>
        public List<AwsInstance> GetAwsInstancesByAwsContainerId(int awsContainerId)
        {
            return Utils.DataTableToList<AwsInstance>(
                DB.ExecuteDataset(@"SELECT tblAWSInstance.*, tblAssets.AssetName, tblAssets.LastSeen, tblAssets.LastTried FROM tblAWSInstance LEFT OUTER JOIN tblAssets ON tblAssets.AssetId = tblAWSInstance.AssetId WHERE tblAWSInstance.AWSContainerId = @AWSContainerId ORDER BY tblAWSInstance.Region, tblAWSInstance.AvailabilityZone, tblAWSInstance.Name", DB.NewDBParameter("@AWSContainerId", awsContainerId))
            );
        }

        /// <summary>
        /// Display-table version of the container's instances, in the same region/zone/name order
        /// as the typed list. It also resolves the host key to its HostId through tblAWSHost.
        /// Aliases such as ID, Model and AMIGroupID set the visible column names.
        /// </summary>
        public DataTable GetAwsInstanceDataTableByAwsContainerId(int awsContainerId)
        {
            return DB.ExecuteDataset(@"SELECT 
                                        tblAWSInstance.Region,
                                        tblAWSInstance.AvailabilityZone,
                                        tblAWSHost.HostId AS Host,
                                        tblAWSInstance.AssetId,
                                        tblAWSInstance.Name,
                                        tblAWSInstance.InstanceId AS ID,
                                        tblAWSInstance.State,
                                        tblAWSInstance.InstanceType AS Model,
                                        tblAWSInstance.ImageId AS AMIGroupID,
                                        tblAWSInstance.Platform,
                                        tblAWSInstance.Architecture,
                                        tblAWSInstance.CoreCount,
                                        tblAssets.Lastseen AS LastSeen,
                                        tblAssets.Lasttried AS LastTried,
                                        tblAWSInstance.LastChanged  
                                        FROM tblAWSInstance 
                                        LEFT OUTER JOIN tblAssets ON tblAssets.AssetId = tblAWSInstance.AssetId  
                                        LEFT OUTER JOIN tblAWSHost ON tblAWSHost.AWSHostId = tblAWSInstance.AWSHostId
                                        WHERE tblAWSInstance.AWSContainerId = @AWSContainerId
                                        ORDER BY tblAWSInstance.Region, tblAWSInstance.AvailabilityZone, tblAWSInstance.Name", DB.NewDBParameter("@AWSContainerId", awsContainerId));
        }

        /// <summary>
        /// The short form keeps the fields needed to list and link each instance, including
        /// AssetName from the asset join.
        /// </summary>
        public List<AwsInstance> GetAwsInstancesByAwsSubnetId(int awsSubnetId, bool getAllFields)
        {
            return Utils.DataTableToList<AwsInstance>(
                DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" tblAWSInstance.* " : @" tblAwsInstance.AWSInstanceId, tblAwsInstance.Name, tblAwsInstance.AssetId, tblAwsInstance.KeyPairName, tblAssets.AssetName ") + @"FROM tblAWSInstance LEFT OUTER JOIN tblAssets ON tblAssets.AssetId = tblAWSInstance.AssetId WHERE tblAWSInstance.AWSSubnetId = @AWSSubnetId", DB.NewDBParameter("@AWSSubnetId", awsSubnetId))
            );
        }

        /// <summary>
        /// Always a fixed column list. State is bracketed so it is read as a column name.
        /// </summary>
        public List<AwsSubnetIpv6CidrBlock> GetAwsSubnetIpv6CidrBlockByAwsSubnetId(int awsSubnetId)
        {
            return Utils.DataTableToList<AwsSubnetIpv6CidrBlock>(
                DB.ExecuteDataset(@"SELECT Ipv6CidrBlock, [State], LastChanged FROM tblAWSSubnetIpv6CidrBlock WHERE AWSSubnetId = @AWSSubnetId", DB.NewDBParameter("@AWSSubnetId", awsSubnetId))
            );
        }

        /// <summary>
        /// Loads the instance-to-group link rows, then optionally attaches each linked group. This
        /// runs one query per link plus the nested permission and IP-range queries inside the group
        /// lookup. A link whose group id has no row gets a null element in its list.
        /// </summary>
        public List<AwsInstanceSecurityGroup> GetAwsInstanceSecurityGroupsByAwsInstanceId(int awsInstanceId, bool showAwsSecurityGroups, bool getAllFields)
        {
            var retval = Utils.DataTableToList<AwsInstanceSecurityGroup>(DB.ExecuteDataset(@"SELECT * FROM tblAWSInstanceSecurityGroup WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId)));

            foreach (var instanceSecurityGroup in retval)
            {
                // Makes sure a list exists before Add, so callers see an empty list, not null,
                // when showAwsSecurityGroups is false.
                if (instanceSecurityGroup.AwsSecurityGroups == null)
                    instanceSecurityGroup.AwsSecurityGroups = new List<AwsSecurityGroup>();

                if (showAwsSecurityGroups)
                    instanceSecurityGroup.AwsSecurityGroups.Add(GetAwsSecurityGroupByAwsSecurityGroupId(instanceSecurityGroup.AwsSecurityGroupId, getAllFields));
            }

            return retval;
        }

        /// <summary>
        /// Permissions are always loaded, whatever getAllFields says. The short column list keeps
        /// AWSSecurityGroupId because the permission lookup needs it.
        /// </summary>
        public AwsSecurityGroup GetAwsSecurityGroupByAwsSecurityGroupId(int awsSecurityGroupId, bool getAllFields)
        {
            var dt = DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" AWSSecurityGroupId, GroupId, Name ") + @"FROM tblAWSSecurityGroup WHERE AWSSecurityGroupId = @AWSSecurityGroupId", DB.NewDBParameter("@AWSSecurityGroupId", awsSecurityGroupId));

            var retval = dt.Rows.Count > 0 ? Utils.DataRowToObject<AwsSecurityGroup>(dt.Rows[0]) : null;

            // No match leaves retval null, and the permission query is skipped.
            if (retval != null)
                retval.AwsSecurityGroupPermissions = GetAwsSecurityGroupPermissionsByAwsSecurityGroupId(retval.AwsSecurityGroupId);

            return retval;
        }

        /// <summary>
        /// Typed volumes; the short form is key and VolumeId only.
        /// </summary>
        public List<AwsVolume> GetAwsVolumesByAwsInstanceId(int awsInstanceId, bool getAllFields)
        {
            return Utils.DataTableToList<AwsVolume>(
                DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" AWSVolumeId, VolumeId ") + @"FROM tblAWSVolume WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId))
            );
        }

        /// <summary>
        /// Display form: renames VolumeId to ID and VolumeType to Type, and adds size, encryption
        /// flag and change time.
        /// </summary>
        public DataTable GetAwsVolumesByAwsInstanceId(int awsInstanceId)
        {
            var retval = DB.ExecuteDataset(@"SELECT VolumeId AS ID, Size, VolumeType AS Type, Encrypted, LastChanged FROM tblAWSVolume WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId));
            return retval;
        }

        /// <summary>
        /// The short form gives each subnet's key, zone and SubnetId; everything else is filled
        /// only with getAllFields.
        /// </summary>
        public List<AwsSubnet> GetAwsSubnetsByContainerId(int awsContainerId, bool getAllFields)
        {
            return Utils.DataTableToList<AwsSubnet>(
                DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" AWSSubnetId, AvailabilityZone, SubnetId ") + @"FROM tblAWSSubnet WHERE AWSContainerId = @AWSContainerId", DB.NewDBParameter("@AWSContainerId", awsContainerId))
            );
        }

        /// <summary>
        /// Loads every group in the container with its full permission tree. For 2 groups with 3
        /// permissions each, that is 1 + 2 + 6 = 9 queries.
        /// </summary>
        public List<AwsSecurityGroup> GetAwsSecurityGroupsByAwsContainerId(int awsContainerId)
        {
            var retval = Utils.DataTableToList<AwsSecurityGroup>(DB.ExecuteDataset(@"SELECT * FROM tblAWSSecurityGroup WHERE AWSContainerId = @AWSContainerId", DB.NewDBParameter("@AWSContainerId", awsContainerId)));

            foreach (var securityGroup in retval)
            {
                securityGroup.AwsSecurityGroupPermissions = GetAwsSecurityGroupPermissionsByAwsSecurityGroupId(securityGroup.AwsSecurityGroupId);
            }

            return retval;
        }

        /// <summary>
        /// Flat listing for display: group id as ID, name and change time, with no permissions
        /// loaded.
        /// </summary>
        public DataTable GetAwsSecurityGroupDataTableByAwsContainerId(int awsContainerId)
        {

            var retval = DB.ExecuteDataset(@"SELECT GroupID AS ID, Name, LastChanged FROM tblAWSSecurityGroup WHERE AWSContainerId = @AWSContainerId", DB.NewDBParameter("@AWSContainerId", awsContainerId));
            return retval;
        }

        /// <summary>
        /// Each permission also gets its IP ranges, so this costs one query plus one per
        /// permission.
        /// </summary>
        public List<AwsSecurityGroupPermission> GetAwsSecurityGroupPermissionsByAwsSecurityGroupId(int awsSecurityGroupId)
        {
            var retval = Utils.DataTableToList<AwsSecurityGroupPermission>(DB.ExecuteDataset(@"SELECT * FROM tblAWSSecurityGroupPermission WHERE AWSSecurityGroupId = @AWSSecurityGroupId", DB.NewDBParameter("@AWSSecurityGroupId", awsSecurityGroupId)));

            foreach (var securityGroupPermission in retval)
            {
                securityGroupPermission.AwsSecurityGroupPermissionIpRanges = GetAwsSecurityGroupPermissionIpRangesByAwsSecurityGroupPermissionId(securityGroupPermission.AwsSecurityGroupPermissionId);
            }

            return retval;
        }

        /// <summary>
        /// Last level of the security-group chain; returns all columns and an empty list when the
        /// permission has no ranges.
        /// </summary>
        public List<AwsSecurityGroupPermissionIpRange> GetAwsSecurityGroupPermissionIpRangesByAwsSecurityGroupPermissionId(int awsSecurityGroupPermissionId)
        {
            return Utils.DataTableToList<AwsSecurityGroupPermissionIpRange>(
                DB.ExecuteDataset(@"SELECT * FROM tblAWSSecurityGroupPermissionIpRange WHERE AWSSecurityGroupPermissionId = @AWSSecurityGroupPermissionId", DB.NewDBParameter("@AWSSecurityGroupPermissionId", awsSecurityGroupPermissionId))
            );
        }

        /// <summary>
        /// The join adds one row for each instance in the region. Only the first row is mapped, so
        /// Region comes from whichever instance is returned first, or is null when the region has
        /// no instances.
        /// </summary>
        public AwsRegion GetAwsRegionByRegionCode(string regionCode, bool getAllFields)
        {
            var dt = DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" tsysAWSRegion.*, tblAWSInstance.Region  " : @" tsysAWSRegion.Code, tsysAWSRegion.Name, tsysAWSRegion.Icon, tblAWSInstance.Region ") + @"FROM tsysAWSRegion LEFT OUTER JOIN tblAWSInstance ON tblAWSInstance.RegionCode = tsysAWSRegion.Code WHERE Code = @Code", DB.NewDBParameter("@Code", regionCode));

            if (dt.Rows.Count > 0)
                return Utils.DataRowToObject<AwsRegion>(dt.Rows[0]);

            return null;
        }

        /// <summary>
        /// The short form carries only ProductCodeId.
        /// </summary>
        public List<AwsProductCode> GetAwsProductCodesByAwsInstanceId(int awsInstanceId, bool getAllFields)
        {
            return Utils.DataTableToList<AwsProductCode>(
                DB.ExecuteDataset(@"SELECT" + (getAllFields ? @" * " : @" ProductCodeId ") + @"FROM tblAWSProductCode WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId))
            );
        }

        /// <summary>
        /// Here the column switch is named full. When showAwsIpAddresses is false, each interface
        /// gets a new empty list rather than null, so callers can enumerate it without a null
        /// check. Otherwise each interface costs one more query.
        /// </summary>
        public List<AwsNetworkInterface> GetAwsNetworkInterfacesByAwsInstanceId(int awsInstanceId, bool showAwsIpAddresses, bool full)
        {
            var retval = Utils.DataTableToList<AwsNetworkInterface>(DB.ExecuteDataset(@"SELECT" + (full ? @" * " : @" AWSNetworkInterfaceId, NetworkInterfaceId ") + @"FROM tblAWSNetworkInterface WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId)));

            foreach (var networkInterface in retval)
            {
                networkInterface.AwsIpAddresses = showAwsIpAddresses ? GetAwsIpaddressesByAwsNetworkInterfaceId(networkInterface.AwsNetworkInterfaceId) : new List<AwsIpAddress>();
            }

            return retval;
        }

        /// <summary>
        /// Display form of the interfaces, with renamed headers (ID, PrivateIPv4, MAC, Owner,
        /// Attached) and no IP-address lookup.
        /// </summary>
        public DataTable GetAwsNetworkInterfacesByAwsInstanceId(int awsInstanceId)
        {
            var retval = DB.ExecuteDataset(@"SELECT NetworkInterfaceId AS ID,
                                            PrivateDnsName AS PrivateDNS,
                                            PrivateIpAddress AS PrivateIPv4,
                                            SubnetId AS Subnet,
                                            MacAddress AS MAC,
                                            OwnerId AS Owner,
                                            Status,
                                            SourceDestCheck,
                                            DeleteOnTermination,
                                            AttachTime AS Attached,
                                            LastChanged                                        
                                            FROM tblAWSNetworkInterface WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId));
            return retval;
        }

        /// <summary>
        /// Returns every column of each address tied to the interface, as an empty list when there
        /// are none.
        /// </summary>
        public List<AwsIpAddress> GetAwsIpaddressesByAwsNetworkInterfaceId(int awsNetworkInterfaceId)
        {
            return Utils.DataTableToList<AwsIpAddress>(DB.ExecuteDataset(@"SELECT * FROM tblAWSIpAddress WHERE AWSNetworkInterfaceId = @AWSNetworkInterfaceId", DB.NewDBParameter("@AWSNetworkInterfaceId", awsNetworkInterfaceId)));
        }

        #endregion




        /// <summary>
        /// The argument is compared with AWSInstanceId, the row key, not with the InstanceId
        /// column. This statement touches only tblAwsInstance.
        /// </summary>
        public void DeleteAwsInstanceByInstanceId(int instanceId)
        {
            DB.ExecuteNonQuery(@"DELETE FROM tblAwsInstance WHERE AWSInstanceId = @instanceId", DB.NewDBParameter("@instanceId", instanceId));
        }

        /// <summary>
        /// Narrower tag listing than GetAwsTagsByAwsInstanceid above: key, value and change time,
        /// without AWSTagId.
        /// </summary>
        public DataTable GetAwsTagsByAwsInstanceId(int awsInstanceId)
        {
            var retval = DB.ExecuteDataset(@"SELECT [Key], Value, LastChanged FROM tblAWSTag WHERE AWSInstanceId = @AWSInstanceId", DB.NewDBParameter("@AWSInstanceId", awsInstanceId));
            return retval;
        }
    }
}
