/*
 * Builds, once per process, a fixed table that describes each database table the syncer watches,
 * and then indexes that table by table name. Each TriggerCreationInfo pairs a source table with an
 * id column, a partition key (a column name or, in two cases, a SQL expression), optional SQL join
 * text, and the root entity, child collection and context it belongs to. One table can appear
 * under several roots, for example tblAirWatchDevice as its own root and as a child of Asset. The
 * list is filled first, and the grouped CreationInfo dictionary is derived from it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Syncer.Triggers
{
    public static partial class TriggerInfo
    {
        /// <summary>
        /// A static constructor runs once, before the first use of any static member of
        /// TriggerInfo, and the runtime serializes that first run. Both CreationInfoList and
        /// CreationInfo are therefore already populated when other code reads them. If anything in
        /// this body throws, the type becomes unusable: every later access raises
        /// TypeInitializationException, not just the first. Keep the body free of I/O and of
        /// anything else that can fail.
        /// </summary>
        static TriggerInfo() {
            // The list must be assigned before the GroupBy at the end of this constructor, because
            // that step reads CreationInfoList. If the two were swapped, the GroupBy would run on
            // a null list and type initialization would fail. Entries may repeat an EntityName on
            // purpose, each time with a different RootEntity, ChildCollection or PartitionKey.
            // tblSccmSite, for example, appears three times: under SccmAsset, under SccmServer,
            // and as the SccmSite root. Entry order is kept within each group later on. Changing
            // the order of entries changes the order in which same-named entries come back from
            // CreationInfo.
            CreationInfoList = new List<TriggerCreationInfo>
            {
                new TriggerCreationInfo
                {
                    // The fields read as follows. EntityName is the source table, and OnPremId is
                    // that table's id column. PartitionKey names the column, or in two entries the
                    // SQL expression, that ties a row to its root. PartitionKeyJoins is SQL join
                    // text that always calls the watched table T and names joined tables J1, J2,
                    // DS, DC, G or P. PartitionTableAlias is empty, T, or one of those join
                    // aliases. For tblAirWatchApplication under Asset, T joins tblAirWatchDevice
                    // J1 on AirWatchDeviceId, and J1 is given with key AssetId. When a table is
                    // its own root, PartitionKey repeats OnPremId, as here with Servername.
                    EntityName = "tsysASServers",
                    OnPremId = "Servername",
                    PartitionKey = "Servername",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AsServer,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asserver"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAirWatchDevice",
                    OnPremId = "AirWatchDeviceId",
                    PartitionKey = "AirWatchDeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AirWatchDevice,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAirWatchApplication",
                    OnPremId = "AirWatchApplicationId",
                    PartitionKey = "AirWatchDeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AirWatchDevice,
                    ChildCollection = ChildCollection.AirWatchApplication,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAirWatchDevice",
                    OnPremId = "AirWatchDeviceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AirWatchDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAirWatchApplication",
                    OnPremId = "AirWatchApplicationId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblAirWatchDevice J1 WITH(NOLOCK) ON J1.AirWatchDeviceId=T.AirWatchDeviceId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AirWatchDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tsysantivirus",
                    OnPremId = "Software",
                    PartitionKey = "Software",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AntiVirusSoftware,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAssets",
                    OnPremId = "AssetID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "T",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAWSContainer",
                    OnPremId = "AWSContainerId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AwsContainer,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblChromeOs",
                    OnPremId = "ChromeOsId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ChromeOs,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblChromeOsActiveTimeRange",
                    OnPremId = "ChromeOsActiveTimeRangeId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblChromeOs J1 WITH(NOLOCK) ON J1.ChromeOsId=T.ChromeOsId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ChromeOs,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblChromeOsRecentUser",
                    OnPremId = "ChromeOsRecentUserId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblChromeOs J1 WITH(NOLOCK) ON J1.ChromeOsId=T.ChromeOsId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ChromeOs,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblChromeOsTpm",
                    OnPremId = "ChromeOsTpmId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblChromeOs J1 WITH(NOLOCK) ON J1.ChromeOsId=T.ChromeOsId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ChromeOs,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblChromeOsVolume",
                    OnPremId = "ChromeOsVolumeId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblChromeOs J1 WITH(NOLOCK) ON J1.ChromeOsId=T.ChromeOsId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ChromeOs,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblVmwareInfo",
                    OnPremId = "VmwareID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblVmwareProductInfo",
                    OnPremId = "ProductInfoID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareInfo J1 WITH(NOLOCK) ON J1.VmwareID=T.HostID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblVmwareDatastores",
                    OnPremId = "DatastoreID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareInfo J1 WITH(NOLOCK) ON J1.VmwareID=T.HostID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareServer,
                    Context = "Asset"
                },
                 new TriggerCreationInfo
                {
                    EntityName = "tblVmwareDisk",
                    OnPremId = "DiskID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatastores DS ON DS.DatastoreID = T.DatastoreID " +
                                        "JOIN tblVmwareInfo J1 WITH(NOLOCK) ON J1.VmwareID=DS.HostID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblVmwareNetwork",
                    OnPremId = "NetworkID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareInfo J1 WITH(NOLOCK) ON J1.VmwareID=T.HostID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblVmwareGuest",
                    OnPremId = "GuestID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblVmwareGuestNetwork",
                    OnPremId = "GuestNetworkID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareGuest J1 WITH(NOLOCK) ON J1.GuestID=T.GuestID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareGuestSnapShots",
                    OnPremId = "SnapshotID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareGuest J1 WITH(NOLOCK) ON J1.GuestID=T.GuestID",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareVcenters",
                    OnPremId = "VcenterID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareProductInfo",
                    OnPremId = "ProductInfoID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareVcenters J1 WITH(NOLOCK) ON J1.VCenterID=T.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatacenters",
                    OnPremId = "DatacenterID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareVcenters J1 WITH(NOLOCK) ON J1.VCenterID=T.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastores",
                    OnPremId = "DatastoreID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatacenters DC WITH(NOLOCK) ON DC.DatacenterID=T.DatacenterID " +
                                        "JOIN tblVmwareVcenters J1 on J1.VcenterID = DC.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDisk",
                    OnPremId = "DiskID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatastores DS ON DS.DatastoreID = T.DatastoreID " +
                                        "JOIN tblVmwareDatacenters DC WITH(NOLOCK) ON DC.DatacenterID=DS.DatacenterID " +
                                        "JOIN tblVmwareVcenters J1 WITH(NOLOCK) ON J1.VCenterID=DC.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareEsxiClusters",
                    OnPremId = "EsxiClusterID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatacenters DC WITH(NOLOCK) ON DC.DatacenterID=T.DatacenterID " +
                                        "JOIN tblVmwareVcenters J1 on J1.VcenterID = DC.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastoreClusters",
                    OnPremId = "DatastoreClusterID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatacenters DC WITH(NOLOCK) ON DC.DatacenterID=T.DatacenterID " +
                                        "JOIN tblVmwareVcenters J1 on J1.VcenterID = DC.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastoreClusterConfigRules",
                    OnPremId = "ConfigRuleID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatastoreClusters DS ON DS.DatastoreClusterID = T.DatastoreClusterID " +
                                        "JOIN tblVmwareDatacenters DC WITH(NOLOCK) ON DC.DatacenterID=DS.DatacenterID " +
                                        "JOIN tblVmwareVcenters J1 on J1.VcenterID = DC.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastoreClusterVmOverrides",
                    OnPremId = "VmOverrideID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblVmwareDatastoreClusters DS ON DS.DatastoreClusterID = T.DatastoreClusterID " +
                                        "JOIN tblVmwareDatacenters DC WITH(NOLOCK) ON DC.DatacenterID=DS.DatacenterID " +
                                        "JOIN tblVmwareVcenters J1 on J1.VcenterID = DC.VCenterID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VmwareVCenter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADComputers",
                    OnPremId = "AdcomputerID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AdComputer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADObjects",
                    OnPremId = "AdObjectId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "INNER JOIN tblADComputers J1 on T.AdObjectId = J1.AdObjectId",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AdComputer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADMembership",
                    OnPremId = "AdMembershipId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "INNER JOIN tblADComputers J1 on J1.ADObjectID = T.ChildAdObjectID",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AdComputer,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblBitLockerRecoveryKey",
                    OnPremId = "RecoveryKeyId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "INNER JOIN tblADComputers J1 on T.AdObjectId = J1.AdObjectId",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AdComputer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADGroups",
                    OnPremId = "AdGroupId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "INNER JOIN tblADMembership ADM on ADM.ParentAdObjectID = T.ADObjectID\n" +
                                          "                                          INNER JOIN tblADComputers J1 on J1.ADObjectID = ADM.ChildAdObjectID",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AdComputer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAntivirus",
                    OnPremId = "AntivirusId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AntiVirus,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetCustom",
                    OnPremId = "CustID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AssetCustom,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetGroupLink",
                    OnPremId = "AssetGroupLinkID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AssetGroupLink,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetMacAddress",
                    OnPremId = "MacID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AssetMacAddress,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAutorun",
                    OnPremId = "AutorunID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Autorun,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblBaseBoard",
                    OnPremId = "Win32_BaseBoardid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.BaseBoard,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblBattery",
                    OnPremId = "Win32_Batteryid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Battery,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblBIOS",
                    OnPremId = "Win32_BIOSid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Bios,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblBootConfiguration",
                    OnPremId = "Win32_BootConfigurationid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.BootConfiguration,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblBus",
                    OnPremId = "Win32_Busid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Bus,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCDROMDrive",
                    OnPremId = "Win32_CDROMDriveid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CdromDrive,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCodecFile",
                    OnPremId = "Win32_CodecFileid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CodecFile,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCOMApplication",
                    OnPremId = "Win32_COMApplicationid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ComApplication,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblComponentCategory",
                    OnPremId = "Win32_ComponentCategoryid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ComponentCategory,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblComputerSystemProduct",
                    OnPremId = "Win32_ComputerSystemProductid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ComputerSystemProduct,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExtendedDisplayUni",
                    OnPremId = "ExtendedDisplayUniId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblAssetCustom J1 WITH(NOLOCK) ON J1.ExtendedDisplayUniId=T.ExtendedDisplayUniId",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AssetCustom,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblComputersystem",
                    OnPremId = "ComputersystemID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ComputerSystem,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDCOMApplication",
                    OnPremId = "Win32_DCOMApplicationid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DComApplication,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDesktopMonitor",
                    OnPremId = "Win32_DesktopMonitorid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DesktopMonitor,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDesktop",
                    OnPremId = "Win32_Desktopid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Desktop,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetRecognition",
                    OnPremId = "Id",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.RecognitionInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCatalogOs",
                    OnPremId = "Id",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblAssetRecognition J2 WITH(NOLOCK) ON J2.OsId=T.Id JOIN tblAssets J1 WITH(NOLOCK) ON J1.AssetId=J2.AssetId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.RecognitionInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCatalogBrand",
                    OnPremId = "Id",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblAssetRecognition J2 WITH(NOLOCK) ON J2.BrandId=T.Id JOIN tblAssets J1 WITH(NOLOCK) ON J1.AssetId=J2.AssetId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.RecognitionInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCatalogModel",
                    OnPremId = "Id",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblAssetRecognition J2 WITH(NOLOCK) ON J2.ModelId=T.Id JOIN tblAssets J1 WITH(NOLOCK) ON J1.AssetId=J2.AssetId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.RecognitionInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDiskdrives",
                    OnPremId = "diskID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DiskDrive,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDiskPartition",
                    OnPremId = "Win32_DiskPartitionid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DiskPartition,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblFloppy",
                    OnPremId = "floppyID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Disk,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDisplayConfiguration",
                    OnPremId = "Win32_DisplayConfigurationid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DisplayConfiguration,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDisplayControllerConfiguration",
                    OnPremId = "Win32_DisplayControllerConfigurationid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DisplayControllerConfiguration,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblEncryptableVolume",
                    OnPremId = "Win32_EncryptableVolumeId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.EncryptableVolume,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblEnvironment",
                    OnPremId = "Win32_Environmentid",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Environment,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblErrors",
                    OnPremId = "Teller",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Error,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblFeature",
                    OnPremId = "FeatureId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Feature,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblFileVersions",
                    OnPremId = "VersionID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.FileProperty,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIDEController",
                    OnPremId = "Win32_IDEControllerid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IdeController,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIEActiveX",
                    OnPremId = "IEactivexID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IeActiveX,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIEBars",
                    OnPremId = "IEbarID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IeBar,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIEBHO",
                    OnPremId = "IEbhoID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IebHo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIEExtensions",
                    OnPremId = "IEextID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IeExtension,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblInfraredDevice",
                    OnPremId = "Win32_InfraredDeviceid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.InfraredDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblKeyboard",
                    OnPremId = "Win32_Keyboardid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Keyboard,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "TsysLastscan",
                    OnPremId = "LastScanID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LastScan,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxBaseBoard",
                    OnPremId = "BaseBoardID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxBaseBoard,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxBios",
                    OnPremId = "BiosID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxBios,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxEnclosure",
                    OnPremId = "LinuxEnclosureId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxEnclosure,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxGraphicsCards",
                    OnPremId = "GraphicsID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxGraphicsCard,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxGroup",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxHardDisks",
                    OnPremId = "HardDiskID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxHardDisk,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxPhysicalHardDisk",
                    OnPremId = "PhysicalHardDiskID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxPhysicalHardDisk,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxVolumeGroup",
                    OnPremId = "VolumeGroupID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxVolumeGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxLogicalVolume",
                    OnPremId = "LogicalVolumeID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblLinuxVolumeGroup J1 WITH(NOLOCK) ON J1.VolumeGroupID=T.VolumeGroupID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxVolumeGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxPhysicalVolume",
                    OnPremId = "PhysicalVolumeID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblLinuxVolumeGroup J1 WITH(NOLOCK) ON J1.VolumeGroupID=T.VolumeGroupID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxVolumeGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxMemoryController",
                    OnPremId = "ControllerID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxMemoryController,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxMemoryDevices",
                    OnPremId = "MemoryDeviceID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxMemoryDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxMemoryModules",
                    OnPremId = "MemoryModuleID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxMemoryModule,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxNetworkDetection",
                    OnPremId = "NetworkID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxNetworkDetection,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxOpticalDrives",
                    OnPremId = "OpticalDriveID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxOpticalDrive,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxPciCards",
                    OnPremId = "PciID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxPciCard,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxProcessors",
                    OnPremId = "ProcessorID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxProcessor,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxPhysicalProcessor",
                    OnPremId = "PhysicalProcessorID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxPhysicalProcessor,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxSoundCards",
                    OnPremId = "SoundID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxSoundCard,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxSystem",
                    OnPremId = "SystemID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxSystem,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxUser",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxUser,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxUserLogon",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblLinuxUser J1 WITH(NOLOCK) ON J1.Id=T.Id ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxUser,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxUserGroupMembership",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxUserGroupMembership,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxVolumes",
                    OnPremId = "VolumeID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LinuxVolume,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblGroups",
                    OnPremId = "UserID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LocalUserGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCPlogoninfo",
                    OnPremId = "ID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.LogonInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDalteLorAsset",
                    OnPremId = "DalteLorAssetID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.DalteLorAsset,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacDiscBurning",
                    OnPremId = "DiscBurningID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacDiscBurning,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacDisplays",
                    OnPremId = "DisplayID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacDisplay,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacFireWires",
                    OnPremId = "FireWireID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacFirewire,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacHwOverview",
                    OnPremId = "HwOverviewID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacHwOverview,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacMemory",
                    OnPremId = "MemoryID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacMemory,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacNetwork",
                    OnPremId = "NetworkID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacNetwork,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacNetworkVolumes",
                    OnPremId = "NetworkVolumeID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacNetworkVolume,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacOSInfo",
                    OnPremId = "MacOSInfoId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacosInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacPartitions",
                    OnPremId = "HardDiskID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MacPartition,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMappedDrives",
                    OnPremId = "DriveID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.MappedDrive,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMonitor",
                    OnPremId = "MonitorID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Monitor,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblNetworkAdapter",
                    OnPremId = "networkadapterid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.NetworkAdapter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblNetworkClient",
                    OnPremId = "Win32_NetworkClientid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.NetworkClient,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblNetwork",
                    OnPremId = "NetworkID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Network,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblOIDData",
                    OnPremId = "OIDDataID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.OidData,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblOnBoardDevice",
                    OnPremId = "Win32_OnBoardDeviceid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.OnBoardDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblOSRecoveryConfiguration",
                    OnPremId = "Win32_OSRecoveryConfigurationid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.OperatingSystemRecoveryConfiguration,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblOperatingsystem",
                    OnPremId = "OSID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.OperatingSystem,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPageFile",
                    OnPremId = "Win32_PageFileid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PageFile,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblParallelPort",
                    OnPremId = "Win32_ParallelPortid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ParallelPort,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPCMCIAController",
                    OnPremId = "Win32_PCMCIAControllerid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PcmciaController,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPhysicalMemory",
                    OnPremId = "Win32_PhysicalMemoryid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PhysicalMemory,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPhysicalMemoryArray",
                    OnPremId = "Win32_PhysicalMemoryArrayid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PhysicalMemoryArray,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPnPSignedDrivers",
                    OnPremId = "PnPSignedDriverID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PnpSignedDriver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPointingDevice",
                    OnPremId = "Win32_PointingDeviceid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PointingDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPortableBattery",
                    OnPremId = "Win32_PortableBatteryid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PortableBattery,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPortConnector",
                    OnPremId = "Win32_PortConnectorid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PortConnector,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPOTSModem",
                    OnPremId = "Win32_POTSModemid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PotsModem,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPrinters",
                    OnPremId = "printerID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Printer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblPrinterDrivers",
                    OnPremId = "PrinterDriverID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.PrinterDriver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblProcesses",
                    OnPremId = "ProcessID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Process,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblProcessor",
                    OnPremId = "WIN32_PROCESSORid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Processor,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblRegistry",
                    OnPremId = "RegistryID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Registry,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblQuickFixEngineering",
                    OnPremId = "Win32_QuickFixEngineeringid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.QuickFixEngineering,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblScsiController",
                    OnPremId = "WIN32_SCSICONTROLLERid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.ScsiController,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSerialnumber",
                    OnPremId = "SerialID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SerialNumber,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSerialPort",
                    OnPremId = "Win32_SerialPortid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Serialport,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblServices",
                    OnPremId = "ServiceID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Service,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblShares",
                    OnPremId = "ShareID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Share,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSharePermissions",
                    OnPremId = "permissionId",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblShares J1 WITH(NOLOCK) ON J1.ShareID=T.ShareID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Share,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSNMPInfo",
                    OnPremId = "SnmpInfoID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SnmpInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSNMPAssetMac",
                    OnPremId = "SNMPMacID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblSNMPInfo J1 WITH(NOLOCK) ON J1.AssetID=T.AssetID AND J1.IfIndex=T.IfIndex",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SnmpInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblLinuxSoftware",
                    OnPremId = "SoftwareID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Software,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblMacApplications",
                    OnPremId = "ApplicationID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Software,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSoftware",
                    OnPremId = "SoftwareID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Software,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSoundDevice",
                    OnPremId = "Win32_SoundDeviceid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SoundDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSystemEnclosure",
                    OnPremId = "Win32_SystemEnclosureid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SystemEnclosure,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSystemDrivers",
                    OnPremId = "SystemDriverID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SystemDriver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblTapeDrive",
                    OnPremId = "Win32_TapeDriveid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.TapeDrive,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCustDevPrinter",
                    OnPremId = "DevprintID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.TonerInformation,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblTPM",
                    OnPremId = "Win32_TpmId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Tpm,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblUps",
                    OnPremId = "UpsId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Ups,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblUSBController",
                    OnPremId = "Win32_USBControllerid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.UsbController,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblUSBDevices",
                    OnPremId = "Win32_USBDeviceid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.UsbDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblUsersInGroup",
                    OnPremId = "UserInGroupID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.UserInGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblUsers",
                    OnPremId = "UserID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.User,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVideoController",
                    OnPremId = "Win32_VideoControllerid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.VideoController,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVolume",
                    OnPremId = "Volumeid",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Volume,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblWarranty",
                    OnPremId = "WarrantyId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Warranty,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblWarrantyDetails",
                    OnPremId = "WarrantyDetailsId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblWarranty J1 WITH(NOLOCK) ON J1.WarrantyId=T.WarrantyId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Warranty,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblWindowsClusterNode",
                    OnPremId = "WindowsClusterNodeId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.WindowsClusterNode,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblWinSAT",
                    OnPremId = "WinSatId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.WinSat,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCertificateLocations",
                    OnPremId = "CertificateLocationID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CertificateLocation,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCertificateKeyUsages",
                    OnPremId = "KeyUsageID",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblCertificateLocations J1 WITH(NOLOCK) ON J1.CertificateLocationID=T.CertificateID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CertificateLocation,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetRelations",
                    OnPremId = "RelationID",
                    PartitionKey = "RelationID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetRelation,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAssetRelationTypes",
                    OnPremId = "RelationTypeID",
                    PartitionKey = "RelationTypeID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetRelationType,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetUserRelations",
                    OnPremId = "RelationID",
                    PartitionKey = "RelationID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetUserRelation,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSAmi",
                    OnPremId = "AWSAmiId",
                    PartitionKey = "AWSAmiId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsAmi,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                 new TriggerCreationInfo()
                {
                    EntityName = "tblAWSHost",
                    OnPremId = "AWSHostId",
                    PartitionKey = "AWSHostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsHost,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSInstance",
                    OnPremId = "AWSInstanceId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSProductCode",
                    OnPremId = "AWSProductCodeId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsProductcode,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSElasticGpu",
                    OnPremId = "AWSElasticGpuId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsElasticGpu,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSVolume",
                    OnPremId = "AWSVolumeId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsVolume,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSNetworkInterface",
                    OnPremId = "AWSNetworkInterfaceId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsNetworkInterface,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSIpAddress",
                    OnPremId = "AWSIpAddressId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "JOIN tblAWSNetworkInterface J1 WITH(NOLOCK) ON J1.AWSNetworkInterfaceId=T.AWSNetworkInterfaceId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsNetworkInterface,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSInstanceSecurityGroup",
                    OnPremId = "AWSInstanceSecurityGroupId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsInstanceSecurityGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSTag",
                    OnPremId = "AWSTagId",
                    PartitionKey = "AWSInstanceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsInstance,
                    ChildCollection = ChildCollection.AwsTag,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSSecurityGroup",
                    OnPremId = "AWSSecurityGroupId",
                    PartitionKey = "AWSSecurityGroupId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsSecurityGroup,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSSecurityGroupPermission",
                    OnPremId = "AWSSecurityGroupPermissionId",
                    PartitionKey = "AWSSecurityGroupId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsSecurityGroup,
                    ChildCollection = ChildCollection.AwsSecurityGroupPermission,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSSecurityGroupPermissionIpRange",
                    OnPremId = "AWSSecurityGroupPermissionIpRangeId",
                    PartitionKey = "AWSSecurityGroupPermissionIpRangeId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsSecurityGroupPermissionIpRange,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSSubnet",
                    OnPremId = "AWSSubnetId",
                    PartitionKey = "AWSSubnetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsSubnet,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAWSSubnetIpv6CidrBlock",
                    OnPremId = "AWSSubnetIpv6CidrBlockId",
                    PartitionKey = "AWSSubnetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsSubnet,
                    ChildCollection = ChildCollection.AwsSubnetIpv6CidrBlock,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAzureDisk",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureDisk,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureNetwork",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureNetwork,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureSubnet",
                    OnPremId = "Id",
                    PartitionKey = "AzureNetworkId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureNetwork,
                    ChildCollection = ChildCollection.AzureSubnet,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureNetworkInterface",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureNetworkInterface,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureIpConfiguration",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureIpConfiguration,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblAzureResourceGroup",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureResourceGroup,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureNetworkSecurityGroup",
                    OnPremId = "Id",
                    PartitionKey = "AzureResourceGroupId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureResourceGroup,
                    ChildCollection = ChildCollection.AzureNetworkSecurityGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureSecurityRule",
                    OnPremId = "Id",
                    PartitionKey = "AzureResourceGroupId",
                    PartitionKeyJoins = "JOIN tblAzureNetworkSecurityGroup J1 WITH(NOLOCK) ON J1.Id=T.AzureNetworkSecurityGroupId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.AzureResourceGroup,
                    ChildCollection = ChildCollection.AzureNetworkSecurityGroup,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureSubnetIpConfiguration",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureSubnetIpConfiguration,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureVirtualMachine",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureVirtualMachine,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureVirtualMachineExtension",
                    OnPremId = "Id",
                    PartitionKey = "AzureVirtualMachineId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureVirtualMachine,
                    ChildCollection = ChildCollection.AzureVirtualMachineExtension,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAzureVirtualMachineDataDisk",
                    OnPremId = "Id",
                    PartitionKey = "AzureVirtualMachineId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureVirtualMachine,
                    ChildCollection = ChildCollection.AzureVirtualMachineDataDisk,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixGuest",
                    OnPremId = "GuestId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixGuestExtraInfo",
                    OnPremId = "InfoId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixGuest J1 WITH(NOLOCK) ON J1.GuestID=T.GuestID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixGuestVirtualInterface",
                    OnPremId = "GuestVirtualInterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixGuest J1 WITH(NOLOCK) ON J1.GuestID=T.GuestID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualBlockDevice",
                    OnPremId = "DeviceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixGuest J1 WITH(NOLOCK) ON J1.GuestID=T.GuestID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixGuest,
                    Context = "Asset"    
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualInterface",
                    OnPremId = "InterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "INNER JOIN tblCitrixGuestVirtualInterface J2 on J2.InterfaceId = T.InterfaceId JOIN tblCitrixGuest J1 WITH(NOLOCK) ON J1.GuestID=J2.GuestID",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualInterfaceAddress",
                    OnPremId = "AddressId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "INNER JOIN tblCitrixVirtualInterface J3 on J3.InterfaceId = T.InterfaceId \n" +
                                        "                                          INNER JOIN tblCitrixGuestVirtualInterface J2 on J2.InterfaceId = J3.InterfaceId\n" +
                                        "                                          INNER JOIN tblCitrixGuest J1 WITH(NOLOCK) ON J1.GuestID=J2.GuestID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHost",
                    OnPremId = "HostId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostCrashDump",
                    OnPremId = "DumpId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostExtraInfo",
                    OnPremId = "InfoId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostPatch",
                    OnPremId = "PatchId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostPhysicalCpu",
                    OnPremId = "CpuId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostPhysicalInterface",
                    OnPremId = "HostPhysicalInterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPhysicalInterface",
                    OnPremId = "InterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "INNER JOIN tblCitrixHostPhysicalInterface J2 on J2.InterfaceId = T.InterfaceId " +
                                        "INNER JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=J2.HostId  ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPci",
                    OnPremId = "PciId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixStorage",
                    OnPremId = "StorageId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixHost J1 WITH(NOLOCK) ON J1.HostId=T.HostId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPhysicalBlockDevice",
                    OnPremId = "DeviceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixStorage J1 WITH(NOLOCK) ON J1.StorageId=T.StorageId INNER JOIN tblCitrixHost J2 on J2.HostId = J1.HostId ",
                    PartitionTableAlias = "J2",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualDiskImage",
                    OnPremId = "DiskImageId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixStorage J1 WITH(NOLOCK) ON J1.StorageId=T.StorageId INNER JOIN tblCitrixHost J2 on J2.HostId = J1.HostId ",
                    PartitionTableAlias = "J2",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixHost,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixNetworkPhysicalInterface",
                    OnPremId = "NetworkPhysicalInterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixNetwork J1 WITH(NOLOCK) ON J1.NetworkId=T.NetworkId INNER JOIN tblCitrixPool J2 on J2.poolId = J1.PoolId ",
                    PartitionTableAlias = "J2",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixNetworkVirtualInterface",
                    OnPremId = "NetworkVirtualInterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixNetwork J1 WITH(NOLOCK) ON J1.NetworkId=T.NetworkId INNER JOIN tblCitrixPool J2 on J2.poolId = J1.PoolId ",
                    PartitionTableAlias = "J2",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPool",
                    OnPremId = "PoolId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixAppliance",
                    OnPremId = "ApplianceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixNetwork",
                    OnPremId = "NetworkId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPoolOtherConfiguration",
                    OnPremId = "ConfigId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
        },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPoolPatch",
                    OnPremId = "PatchId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPoolRestriction",
                    OnPremId = "RestrictionId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixTemplate",
                    OnPremId = "TemplateId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixUser",
                    OnPremId = "UserId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualInterface",
                    OnPremId = "InterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualInterfaceAddress",
                    OnPremId = "AddressId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixVirtualInterface J2 on J2.InterfaceId = T.InterfaceId\n" +
                                        "                                          INNER JOIN tblCitrixPool J1 on J1.poolId = J2.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPhysicalInterface",
                    OnPremId = "InterfaceId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblCitrixPool J1 on J1.poolId = T.PoolId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.CitrixPool,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysCustomNames",
                    OnPremId = "Customname",
                    PartitionKey = "Customname",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Field,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblHyperVGuest",
                    OnPremId = "hypervguestID",
                    PartitionKey = "GuestAssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.HyperVGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblHyperVGuest",
                    OnPremId = "hypervguestID",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.HyperVServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "TblHyperVGuestNetwork",
                    OnPremId = "HyperVGuestNetworkID",
                    PartitionKey = "GuestAssetId",
                    PartitionKeyJoins = "JOIN tblHyperVGuest J1 WITH(NOLOCK) ON J1.hypervguestID=T.HyperVGuestID ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.HyperVGuest,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneDevice",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IntuneDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneDeviceApplication",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblIntuneDevice J1 WITH(NOLOCK) ON J1.Id=T.IntuneDeviceId",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IntuneDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneDeviceActionResult",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblIntuneDevice J1 WITH(NOLOCK) ON J1.Id=T.IntuneDeviceId",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IntuneDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneContainer",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblIntuneDevice J1 WITH(NOLOCK) ON J1.IntuneContainerId=T.Id",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.IntuneDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIPLocations",
                    OnPremId = "LocationID",
                    PartitionKey = "LocationID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IpLocation,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblDalteLorAssetState",
                    OnPremId = "id",
                    PartitionKey = "id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.DalteLorAssetState,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmAsset",
                    OnPremId = "SccmAssetId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SccmAsset,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmNetworkAdapter",
                    OnPremId = "SccmNetworkAdapterId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSccmAsset J1 WITH(NOLOCK) ON J1.SccmAssetId=T.SccmAssetId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SccmAsset,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmServer",
                    OnPremId = "SccmServerId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SccmServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmSite",
                    OnPremId = "SccmSiteId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSccmAsset J1 WITH(NOLOCK) ON J1.SccmSiteId=T.SccmSiteId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SccmAsset,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmSite",
                    OnPremId = "SccmSiteId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSccmServer J1 WITH(NOLOCK) ON J1.SccmServerId=T.SccmServerId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.SccmServer,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSNMPAssetMac",
                    OnPremId = "SNMPMacID",
                    PartitionKey = "SNMPMacID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SnmpAssetMac,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServers",
                    OnPremId = "sqlServerId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Sqlserver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlDatabases",
                    OnPremId = "sqlDatabaseId",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSqlServers J1 WITH(NOLOCK) ON J1.sqlServerId=T.sqlServerId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Sqlserver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServerService",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSqlServers J1 WITH(NOLOCK) ON J1.sqlServerId=T.sqlServerId ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Sqlserver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServerCluster",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSqlServers J1 WITH(NOLOCK) ON J1.clusterId=T.Id ",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Sqlserver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServerClusterNode",
                    OnPremId = "Id",
                    PartitionKey = "AssetId",
                    PartitionKeyJoins = "JOIN tblSqlServerCluster C WITH(NOLOCK) ON T.ClusterId=C.Id" +
                                        " JOIN tblSqlServers J1 WITH(NOLOCK) ON J1.clusterId=C.Id",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.Sqlserver,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblState",
                    OnPremId = "State",
                    PartitionKey = "State",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.State,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                 new TriggerCreationInfo()
                {
                    EntityName = "tblState",
                    OnPremId = "State",
                    PartitionKey = "AssetID",
                    PartitionKeyJoins = "JOIN tblAssetCustom J1 WITH(NOLOCK) ON J1.State=T.State",
                    PartitionTableAlias = "J1",
                    RootEntity = RootEntity.Asset,
                    ChildCollection = ChildCollection.AssetCustom,
                    Context = "Asset",
                    EmitCloudId = false
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblWindowsCluster",
                    OnPremId = "WindowsClusterId",
                    PartitionKey = "WindowsClusterId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.WindowsCluster,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAssetGroups",
                    OnPremId = "AssetGroupID",
                    PartitionKey = "AssetGroupID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetGroup,
                    ChildCollection = ChildCollection.Root,
                    Context = "AssetCommon"
                },
                 new TriggerCreationInfo()
                {
                    EntityName = "tsysAssetTypes",
                    OnPremId = "AssetType",
                    PartitionKey = "AssetType",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetType,
                    ChildCollection = ChildCollection.Root,
                    Context = "AssetCommon"
                },
                 new TriggerCreationInfo()
                {
                    EntityName = "TsysWaittime",
                    OnPremId = "CFGCode",
                    PartitionKey = "CFGCode",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.WaitTime,
                    ChildCollection = ChildCollection.Root,
                    Context = "AssetCommon"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAdsischedule",
                    OnPremId = "ScheduleID",
                    PartitionKey = "ScheduleID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdsiSchedule,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAirWatchScanningTarget",
                    OnPremId = "ScanningTargetId",
                    PartitionKey = "ScanningTargetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AirWatchScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAirWatchScanningTargetCredential",
                    OnPremId = "ScanningTargetCredentialId",
                    PartitionKey = "ScanningTargetCredentialId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AirWatchScanningTargetCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysASDomains",
                    OnPremId = "AsDomainId",
                    PartitionKey = "AsDomainId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AsDomain,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysASOU",
                    OnPremId = "AsOuId",
                    PartitionKey = "AsDomainId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AsDomain,
                    ChildCollection = ChildCollection.Asou,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysASSites",
                    OnPremId = "AsSiteId",
                    PartitionKey = "AsDomainId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AsDomain,
                    ChildCollection = ChildCollection.AsSite,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "TsysDonotscan",
                    OnPremId = "AssetExclusionID",
                    PartitionKey = "AssetExclusionID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetExclusion,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAssetTypeExclude",
                    OnPremId = "AssetTypeExclusionID",
                    PartitionKey = "AssetTypeExclusionID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AssetTypeExclusion,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysASWorkgroups",
                    OnPremId = "ASWorkgroupsId",
                    PartitionKey = "ASWorkgroupsId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AsWorkGroup,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAWSRegion",
                    OnPremId = "RegionId",
                    PartitionKey = "RegionId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsRegion,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAWSScanningRegion",
                    OnPremId = "ScanningRegionId",
                    PartitionKey = "ScanningRegionId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsScanningRegion,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAWSScanningRegionCredential",
                    OnPremId = "ScanningRegionCredentialId",
                    PartitionKey = "ScanningRegionCredentialId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AwsScanningRegionCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                    {
                        EntityName = "tsysAzureFilter",
                        OnPremId = "Id",
                        PartitionKey = "Id",
                        PartitionKeyJoins = "",
                        PartitionTableAlias = "",
                        RootEntity = RootEntity.AzureFilter,
                        ChildCollection = ChildCollection.Root,
                        Context = "Scanning"
                    },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysAzureScanningTarget",
                    OnPremId = "ScanningTargetId",
                    PartitionKey = "ScanningTargetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AzureScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                    new TriggerCreationInfo()
                    {
                        EntityName = "tsysAzureScanningTargetCredential",
                        OnPremId = "ScanningTargetCredentialId",
                        PartitionKey = "ScanningTargetCredentialId",
                        PartitionKeyJoins = "",
                        PartitionTableAlias = "",
                        RootEntity = RootEntity.AzureScanningTargetCredential,
                        ChildCollection = ChildCollection.Root,
                        Context = "Scanning"
                    },
                    new TriggerCreationInfo()
                    {
                        EntityName = "tsysChromeOsScanningTarget",
                        OnPremId = "ScanningTargetId",
                        PartitionKey = "ScanningTargetId",
                        PartitionKeyJoins = "",
                        PartitionTableAlias = "",
                        RootEntity = RootEntity.ChromeOsScanningTarget,
                        ChildCollection = ChildCollection.Root,
                        Context = "Scanning"
                    },
                    new TriggerCreationInfo()
                    {
                        EntityName = "tsysChromeOsScanningTargetCredential",
                        OnPremId = "ScanningTargetCredentialId",
                        PartitionKey = "ScanningTargetCredentialId",
                        PartitionKeyJoins = "",
                        PartitionTableAlias = "",
                        RootEntity = RootEntity.ChromeOsScanningTargetCredential,
                        ChildCollection = ChildCollection.Root,
                        Context = "Scanning"
                    },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysCredentials",
                    OnPremId = "CredID",
                    PartitionKey = "CredID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Credential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysDomainCredentials",
                    OnPremId = "DomainCredentialsID",
                    PartitionKey = "DomainCredentialsID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.DomainCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysDomainExclude",
                    OnPremId = "DomainExcludeID",
                    PartitionKey = "DomainExcludeID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.DomainExclusion,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysInitialNetworkInterfaces",
                    OnPremId = "InterfaceID",
                    PartitionKey = "InterfaceID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.InitialNetworkInterface,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIntuneScanningTarget",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIntuneScanningTargetCredential",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneScanningTargetCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIPExclude",
                    OnPremId = "IPExcludeId",
                    PartitionKey = "IPExcludeId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IpExclusion,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIPScanRanges",
                    OnPremId = "IprangeID",
                    PartitionKey = "IprangeID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IpScanRange,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIPRangeCredentials",
                    OnPremId = "ipRangeCredentialsId",
                    PartitionKey = "ipRangeCredentialsId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IpScanRangeCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysO365ScanningTarget",
                    OnPremId = "ScanningTargetId",
                    PartitionKey = "ScanningTargetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365ScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysO365ScanningTargetCredential",
                    OnPremId = "ScanningTargetCredentialId",
                    PartitionKey = "ScanningTargetCredentialId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365ScanningTargetCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysScanSchedule",
                    OnPremId = "ScheduleId",
                    PartitionKey = "ScheduleId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ScanSchedule,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysSccmScanningTarget",
                    OnPremId = "ScanningTargetId",
                    PartitionKey = "ScanningTargetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SccmScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysSccmScanningTargetCredential",
                    OnPremId = "ScanningTargetCredentialId",
                    PartitionKey = "ScanningTargetCredentialId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SccmScanningTargetCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysUniqueIPCredentials",
                    OnPremId = "UniqueIPCredentialsId",
                    PartitionKey = "UniqueIPCredentialsId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.UniqueIpCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysUniqueWindowsCredentials",
                    OnPremId = "UniqueWindowsCredentialsId",
                    PartitionKey = "UniqueWindowsCredentialsId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.UniqueWindowsCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysUserSchedule",
                    OnPremId = "ScheduleID",
                    PartitionKey = "ScheduleID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.UserSchedule,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIntuneV2ScanningTarget",
                    OnPremId = "ScanningTargetId",
                    PartitionKey = "ScanningTargetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneV2ScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysIntuneV2ScanningTargetCredential",
                    OnPremId = "ScanningTargetCredentialId",
                    PartitionKey = "ScanningTargetCredentialId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneV2ScanningTargetCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysO365V2ScanningTarget",
                    OnPremId = "ScanningTargetId",
                    PartitionKey = "ScanningTargetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365V2ScanningTarget,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tsysO365V2ScanningTargetCredential",
                    OnPremId = "ScanningTargetCredentialId",
                    PartitionKey = "ScanningTargetCredentialId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365V2ScanningTargetCredential,
                    ChildCollection = ChildCollection.Root,
                    Context = "Scanning"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tsysConfig",
                    OnPremId = "Config",
                    PartitionKey = "Config",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Configuration,
                    ChildCollection = ChildCollection.Root,
                    Context = "Configuration"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblADGroups",
                    OnPremId = "ADGroupID",
                    PartitionKey = "ADGroupID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdGroup,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblADObjects",
                    OnPremId = "ADObjectID",
                    PartitionKey = "ADGroupID",
                    PartitionKeyJoins = "INNER JOIN tblADGroups G ON G.AdObjectId = T.ADObjectID",
                    PartitionTableAlias = "G",
                    UseOnlyJoin = true,
                    RootEntity = RootEntity.AdGroup,
                    ChildCollection = ChildCollection.AdObject,
                    Context = "User"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblADusers",
                    OnPremId = "ADUserID",
                    PartitionKey = "ADUserID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdUser,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblADObjects",
                    OnPremId = "ADObjectID",
                    PartitionKey = "AdUserId",
                    PartitionKeyJoins = "INNER JOIN tblAdusers P ON P.AdObjectId = T.ADObjectID",
                    PartitionTableAlias = "P",
                    UseOnlyJoin = true,
                    RootEntity = RootEntity.AdUser,
                    ChildCollection = ChildCollection.AdObject,
                    Context = "User"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tblADMembership",
                    OnPremId = "AdMembershipId",
                    PartitionKey = "ADUserID",
                    PartitionKeyJoins = "INNER JOIN tblADusers J1 on J1.ADObjectID = T.ChildAdObjectID",
                    PartitionTableAlias = "J1",
                    UseOnlyJoin = true,
                    RootEntity = RootEntity.AdUser,
                    ChildCollection = ChildCollection.AdGroup,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADGroups",
                    OnPremId = "AdGroupId",
                    PartitionKey = "ADUserID",
                    PartitionKeyJoins = "INNER JOIN tblADMembership ADM on ADM.ParentAdObjectID = T.ADObjectID\n" +
                                          "                                          INNER JOIN tblADusers J1 on J1.ADObjectID = ADM.ChildAdObjectID",
                    PartitionTableAlias = "J1",
                    UseOnlyJoin = true,
                    RootEntity = RootEntity.AdUser,
                    ChildCollection = ChildCollection.AdGroup,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAirWatchOrganizationGroup",
                    OnPremId = "AirWatchOrganizationGroupId",
                    PartitionKey = "AirWatchOrganizationGroupId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AirWatchOrganizationGroup,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblAirWatchUser",
                    OnPremId = "AirWatchUserId",
                    PartitionKey = "AirWatchUserId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AirWatchUser,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeActiveSyncDevice",
                    OnPremId = "ActiveSyncDeviceId",
                    PartitionKey = "ActiveSyncDeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeActiveSyncDevice,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeLicense",
                    OnPremId = "LicenseId",
                    PartitionKey = "LicenseId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeLicense,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeMailbox",
                    OnPremId = "MailboxId",
                    PartitionKey = "MailboxId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeMailbox,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeMailboxStatistics",
                    OnPremId = "StatisticsId",
                    PartitionKey = "StatisticsId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeMailboxStatistics,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeServer",
                    OnPremId = "ServerId",
                    PartitionKey = "ServerId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeServer,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeUser",
                    OnPremId = "UserId",
                    PartitionKey = "UserId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeUser,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblExchangeUserLicense",
                    OnPremId = "UserLicenseId",
                    PartitionKey = "UserLicenseId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.ExchangeUserLicense,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365ActiveSyncDevice",
                    OnPremId = "ActiveSyncDeviceId",
                    PartitionKey = "ActiveSyncDeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365ActiveSyncDevice,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365Contact",
                    OnPremId = "ContactId",
                    PartitionKey = "ContactId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365Contact,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365Domain",
                    OnPremId = "DomainId",
                    PartitionKey = "DomainId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365Domain,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365Group",
                    OnPremId = "GroupId",
                    PartitionKey = "GroupId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365Group,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365License",
                    OnPremId = "LicenseId",
                    PartitionKey = "LicenseId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365License,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365Mailbox",
                    OnPremId = "MailboxId",
                    PartitionKey = "MailboxId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365Mailbox,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365Organization",
                    OnPremId = "OrganizationId",
                    PartitionKey = "OrganizationId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365Organization,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365ServicePlan",
                    OnPremId = "PlanId",
                    PartitionKey = "PlanId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365ServicePlan,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365Sku",
                    OnPremId = "SkuId",
                    PartitionKey = "SkuId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365Sku,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblO365User",
                    OnPremId = "UserId",
                    PartitionKey = "UserId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.O365User,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo
                {
                    EntityName = "tsysWebUsers",
                    OnPremId = "Username",
                    PartitionKey = "T.Username",
                    PartitionKeyJoins = @"JOIN htblusers J1 WITH(NOLOCK) ON CONCAT(J1.[userdomain], '\', J1.[username])=T.[Username] AND J1.[email] <> ''",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.OnpremUser,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo
                {
                    EntityName = "htblusers",
                    OnPremId = "userid",
                    PartitionKey = "CONCAT(T.[userdomain], '\\', T.[username])",
                    PartitionKeyJoins = "JOIN tsysWebUsers J1 WITH(NOLOCK) ON J1.Username=CONCAT(T.[userdomain], '\\', T.[username]) AND T.[email] <> ''",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.OnpremUser,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },             
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmAsset",
                    OnPremId = "SccmAssetId",
                    PartitionKey = "SccmAssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SccmAsset,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmNetworkAdapter",
                    OnPremId = "SccmNetworkAdapterId",
                    PartitionKey = "SccmAssetId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SccmAsset,
                    ChildCollection = ChildCollection.SccmNetworkAdapter,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmServer",
                    OnPremId = "SccmServerId",
                    PartitionKey = "SccmServerId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SccmServer,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSccmSite",
                    OnPremId = "SccmSiteId",
                    PartitionKey = "SccmSiteId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SccmSite,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADMembership",
                    OnPremId = "ADMembershipId",
                    PartitionKey = "ADMembershipId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdMembership,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADObjects",
                    OnPremId = "ADObjectID",
                    PartitionKey = "ADObjectID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdObject,
                    ChildCollection = ChildCollection.Root,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblADGroups",
                    OnPremId = "ADGroupID",
                    PartitionKey = "ADObjectID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdObject,
                    ChildCollection = ChildCollection.AdGroup,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblBitLockerRecoveryKey",
                    OnPremId = "RecoveryKeyId",
                    PartitionKey = "AdObjectId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.AdObject,
                    ChildCollection = ChildCollection.BitLockerRecoveryKey,
                    Context = "User"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareGuest",
                    OnPremId = "GuestID",
                    PartitionKey = "GuestID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareGuest,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareGuestNetwork",
                    OnPremId = "GuestNetworkID",
                    PartitionKey = "GuestID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareGuest,
                    ChildCollection = ChildCollection.VmwareGuestNetwork,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareGuestSnapShots",
                    OnPremId = "SnapshotID",
                    PartitionKey = "GuestID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareGuest,
                    ChildCollection = ChildCollection.VmwareGuestSnapshot,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareNetwork",
                    OnPremId = "NetworkID",
                    PartitionKey = "NetworkID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareNetwork,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareProductInfo",
                    OnPremId = "ProductInfoID",
                    PartitionKey = "ProductInfoID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareProductInfo,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatacenters",
                    OnPremId = "DatacenterID",
                    PartitionKey = "DatacenterID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareDataCenter,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastoreClusters",
                    OnPremId = "DatastoreClusterID",
                    PartitionKey = "DatastoreClusterID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareDatastoreCluster,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastores",
                    OnPremId = "DatastoreID",
                    PartitionKey = "DatastoreID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareDatastore,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastoreClusterConfigRules",
                    OnPremId = "ConfigRuleID",
                    PartitionKey = "ConfigRuleID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareDatastoreClusterConfiguration,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDatastoreClusterVmOverrides",
                    OnPremId = "VmOverrideID",
                    PartitionKey = "VmOverrideID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareDatastoreClusterOverride,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareDisk",
                    OnPremId = "DiskID",
                    PartitionKey = "DiskID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareDisk,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblVmwareEsxiClusters",
                    OnPremId = "EsxiClusterID",
                    PartitionKey = "EsxiClusterID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.VmwareEsxiCluster,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblHyperVGuest",
                    OnPremId = "hypervguestID",
                    PartitionKey = "hypervguestID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.HyperVGuest,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "TblHyperVGuestNetwork",
                    OnPremId = "HyperVGuestNetworkID",
                    PartitionKey = "HyperVGuestID",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.HyperVGuest,
                    ChildCollection = ChildCollection.HyperVGuestNetwork,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServers",
                    OnPremId = "sqlServerId",
                    PartitionKey = "sqlServerId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Sqlserver,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlDatabases",
                    OnPremId = "sqlDatabaseId",
                    PartitionKey = "sqlServerId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Sqlserver,
                    ChildCollection = ChildCollection.SqlDatabase,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServerService",
                    OnPremId = "Id",
                    PartitionKey = "sqlServerId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.Sqlserver,
                    ChildCollection = ChildCollection.SqlServerService,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServerCluster",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SqlServerCluster,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblSqlServerClusterNode",
                    OnPremId = "Id",
                    PartitionKey = "ClusterId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.SqlServerCluster,
                    ChildCollection = ChildCollection.SqlServerClusterNode,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneDevice",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneDevice,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneDeviceApplication",
                    OnPremId = "Id",
                    PartitionKey = "IntuneDeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneDevice,
                    ChildCollection = ChildCollection.IntuneDeviceApplication,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneDeviceActionResult",
                    OnPremId = "Id",
                    PartitionKey = "IntuneDeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneDevice,
                    ChildCollection = ChildCollection.IntuneDeviceActionResult,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblIntuneContainer",
                    OnPremId = "Id",
                    PartitionKey = "Id",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.IntuneContainer,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixGuest",
                    OnPremId = "GuestId",
                    PartitionKey = "GuestId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixGuest,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixGuestExtraInfo",
                    OnPremId = "InfoId",
                    PartitionKey = "GuestId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixGuest,
                    ChildCollection = ChildCollection.CitrixGuestExtraInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixGuestVirtualInterface",
                    OnPremId = "GuestVirtualInterfaceId",
                    PartitionKey = "GuestId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixGuest,
                    ChildCollection = ChildCollection.CitrixGuestVirtualInterface,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualBlockDevice",
                    OnPremId = "DeviceId",
                    PartitionKey = "GuestId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixGuest,
                    ChildCollection = ChildCollection.CitrixVirtualBlockDevice,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHost",
                    OnPremId = "HostId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostCrashDump",
                    OnPremId = "DumpId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixHostCrashDump,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostExtraInfo",
                    OnPremId = "InfoId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixHostExtraInfo,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostPatch",
                    OnPremId = "PatchId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixHostPatch,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostPhysicalCpu",
                    OnPremId = "CpuId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixHostPhysicalCpu,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixHostPhysicalInterface",
                    OnPremId = "HostPhysicalInterfaceId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixHostPhysicalInterface,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPci",
                    OnPremId = "PciId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixPci,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixStorage",
                    OnPremId = "StorageId",
                    PartitionKey = "HostId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixHost,
                    ChildCollection = ChildCollection.CitrixStorage,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixNetworkPhysicalInterface",
                    OnPremId = "NetworkPhysicalInterfaceId",
                    PartitionKey = "NetworkPhysicalInterfaceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixNetworkPhysicalInterface,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixNetworkVirtualInterface",
                    OnPremId = "NetworkVirtualInterfaceId",
                    PartitionKey = "NetworkVirtualInterfaceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity =  RootEntity.CitrixNetworkVirtualInterface,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPhysicalBlockDevice",
                    OnPremId = "DeviceId",
                    PartitionKey = "DeviceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPhysicalBlockDevice,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPool",
                    OnPremId = "PoolId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixAppliance",
                    OnPremId = "ApplianceId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixAppliance,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixNetwork",
                    OnPremId = "NetworkId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixNetwork,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPoolOtherConfiguration",
                    OnPremId = "ConfigId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixPoolConfiguration,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPoolPatch",
                    OnPremId = "PatchId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixPoolPatch,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPoolRestriction",
                    OnPremId = "RestrictionId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixPoolRestriction,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixTemplate",
                    OnPremId = "TemplateId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixTemplate,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixUser",
                    OnPremId = "UserId",
                    PartitionKey = "PoolId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPool,
                    ChildCollection = ChildCollection.CitrixUser,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualDiskImage",
                    OnPremId = "DiskImageId",
                    PartitionKey = "DiskImageId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixVirtualDiskImage,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualInterface",
                    OnPremId = "InterfaceId",
                    PartitionKey = "InterfaceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixVirtualInterface,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixVirtualInterfaceAddress",
                    OnPremId = "AddressId",
                    PartitionKey = "InterfaceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixVirtualInterface,
                    ChildCollection = ChildCollection.CitrixVirtualInterfaceAddress,
                    Context = "Asset"
                },
                new TriggerCreationInfo()
                {
                    EntityName = "tblCitrixPhysicalInterface",
                    OnPremId = "InterfaceId",
                    PartitionKey = "InterfaceId",
                    PartitionKeyJoins = "",
                    PartitionTableAlias = "",
                    RootEntity = RootEntity.CitrixPhysicalInterface,
                    ChildCollection = ChildCollection.Root,
                    Context = "Asset"
                }
            };
            // GroupBy collects every entry that shares an EntityName, so ToDictionary never sees a
            // duplicate key and cannot throw for that reason. Keys use the default string
            // comparer, so lookups are case-sensitive: "TblHyperVGuestNetwork" must be looked up
            // with that exact casing, not as "tblHyperVGuestNetwork". Within each group, LINQ
            // keeps the source order. "tblAirWatchDevice" therefore maps to two entries, first the
            // AirWatchDevice root and then the Asset child with key AssetId. A table with one
            // entry, such as "tsysConfig", maps to a one-item sequence. A name that is not in the
            // list is simply absent from the dictionary.
            CreationInfo = CreationInfoList.GroupBy(x => x.EntityName)
                    .ToDictionary(x => x.Key, x => x.AsEnumerable());
        }
    }
}
