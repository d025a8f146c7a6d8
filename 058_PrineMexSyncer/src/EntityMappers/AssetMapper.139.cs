using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.MasterData;
using Ralvorix.Model.User;
using Ralvorix.Scanning.GRPC;
using PrineMex.Syncer.Controllers;
using PrineMex.Syncer.Services;
using Ralvorix.Sync.GRPC;
using Ralvorix.Sync.GRPC.Sync;
using Ralvorix.Utilities;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json.Linq;
using SqlKata.Compilers;
using SqlKata.Execution;
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.IdentityModel.Tokens.Jwt;
using System.Linq.Expressions;
using System.Net.Http;
using System.Numerics;
using System.Runtime;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using static PrineMex.Syncer.Controllers.AuthService;
using static PrineMex.Syncer.Grpc.Helpers;
using CitrixHostPatch = Ralvorix.Asset.GRPC.CitrixHostPatch;
using Client = Ralvorix.Asset.GRPC.Client;
using ClientAudit = Ralvorix.AssetCommon.GRPC.ClientAudit;
using ClientLicense = Ralvorix.AssetCommon.GRPC.ClientLicense;
using CloudServer = Ralvorix.Asset.GRPC.CloudServer;
using Component = Ralvorix.AssetCommon.GRPC.Component;
using Container = Ralvorix.AssetCommon.GRPC.Container;
using ContainerHost = Ralvorix.AssetCommon.GRPC.ContainerHost;
using ControlledGroup = Ralvorix.Asset.GRPC.ControlledGroup;
using MailServer = Ralvorix.Asset.GRPC.MailServer;
using MailServerMailbox = Ralvorix.Asset.GRPC.MailServerMailbox;
using MobileDevice = Ralvorix.AssetCommon.GRPC.MobileDevice;
using NetworkDevice = Ralvorix.Asset.GRPC.NetworkDevice;
using NetworkDeviceClient = Ralvorix.Asset.GRPC.NetworkDeviceClient;
using NetworkDeviceDetail = Ralvorix.Asset.GRPC.NetworkDeviceDetail;
using NetworkInterface = Ralvorix.AssetCommon.GRPC.NetworkInterface;
using NetworkInterfaceIpaddress = Ralvorix.AssetCommon.GRPC.NetworkInterfaceIpaddress;
using NetworkProperty = Ralvorix.AssetCommon.GRPC.NetworkProperty;
using NetworkPropertyOption = Ralvorix.AssetCommon.GRPC.NetworkPropertyOption;
using NetworkScheduler = Ralvorix.Asset.GRPC.NetworkScheduler;
using NetworkSchedulerDateTrigger = Ralvorix.Asset.GRPC.NetworkSchedulerDateTrigger;
using NetworkSchedulerDaysInterval = Ralvorix.Asset.GRPC.NetworkSchedulerDaysInterval;
using NetworkSchedulerDaysOfWeek = Ralvorix.Asset.GRPC.NetworkSchedulerDaysOfWeek;
using NetworkSchedulerDaysOfWeekDay = Ralvorix.Asset.GRPC.NetworkSchedulerDaysOfWeekDay;
using NetworkSchedulerMonths = Ralvorix.Asset.GRPC.NetworkSchedulerMonths;
using NetworkSchedulerMonthsDayOfMonth = Ralvorix.Asset.GRPC.NetworkSchedulerMonthsDayOfMonth;
using NetworkSchedulerMonthsDayOfWeek = Ralvorix.Asset.GRPC.NetworkSchedulerMonthsDayOfWeek;
using NetworkSchedulerOneTime = Ralvorix.Asset.GRPC.NetworkSchedulerOneTime;
using NetworkSchedulerStringList = Ralvorix.Scanning.GRPC.NetworkSchedulerStringList;
using NetworkSchedulerStringListItem = Ralvorix.Scanning.GRPC.NetworkSchedulerStringListItem;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using OperatingSystem = Ralvorix.AssetCommon.GRPC.OperatingSystem;
using PatchStatusLinuxPatchCollection = Ralvorix.AssetCommon.GRPC.PatchStatusLinuxPatchCollection;
using PatchStatusLinuxPatchDetail = Ralvorix.AssetCommon.GRPC.PatchStatusLinuxPatchDetail;
using PhysicalMemoryBank = Ralvorix.AssetCommon.GRPC.PhysicalMemoryBank;
using PhysicalMemoryModule = Ralvorix.AssetCommon.GRPC.PhysicalMemoryModule;
using PhysicalStorageController = Ralvorix.AssetCommon.GRPC.PhysicalStorageController;
using PhysicalStorageDevice = Ralvorix.AssetCommon.GRPC.PhysicalStorageDevice;
using PrinterSourceComponent = Ralvorix.AssetCommon.GRPC.PrinterSourceComponent;
using PropertyField = Ralvorix.Asset.GRPC.PropertyField;
using RfidTag = Ralvorix.Asset.GRPC.RfidTag;
using Task = System.Threading.Tasks.Task;
using User = Ralvorix.Asset.GRPC.User;
using UserLicense = Ralvorix.Asset.GRPC.UserLicense;
using UserLicenseUsageData = Ralvorix.Asset.GRPC.UserLicenseUsageData;
using Volume = Ralvorix.AssetCommon.GRPC.Volume;
using VolumeFolderRedirection = Ralvorix.Asset.GRPC.VolumeFolderRedirection;
using VolumeFolderRedirectionFile = Ralvorix.Asset.GRPC.VolumeFolderRedirectionFile;
using VolumeFolderRedirectionUser = Ralvorix.Asset.GRPC.VolumeFolderRedirectionUser;
using VolumeFolderRedirectionV2 = Ralvorix.Asset.GRPC.VolumeFolderRedirectionV2;
using VolumeFolderRedirectionV2User = Ralvorix.Asset.GRPC.VolumeFolderRedirectionV2User;
using VolumeUser = Ralvorix.Asset.GRPC.VolumeUser;
using VolumeUserQuota = Ralvorix.Asset.GRPC.VolumeUserQuota;
using VolumeUserQuotaV2 = Ralvorix.Asset.GRPC.VolumeUserQuotaV2;
using VolumeUserQuotaV2Volume = Ralvorix.Asset.GRPC.VolumeUserQuotaV2Volume;
using VolumeUserUsage = Ralvorix.Asset.GRPC.VolumeUserUsage;
using VolumeUserUsageVolume = Ralvorix.Asset.GRPC.VolumeUserUsageVolume;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Builds a typed patch record from one loosely typed scan entry; each of the five fields
        /// is copied only when the entry carries a key of that name, so a partial entry still maps
        /// without failing.
        /// </summary>
        private static CitrixHostPatch DynamicToCitrixHostPatch(dynamic entity)
        {
            // Each field takes the same two steps: check the key exists, then read it as a string.
            // Reading entity.name directly on an entry that lacks the key would not be caught
            // until run time, because the member lookup is dynamic, so the existence check must
            // come first. A missing field is left null rather than set to an empty wrapper. That
            // lets the receiving side tell "not reported" apart from a reported empty string. For
            // example, an entry with only name and version yields a record whose Description, Size
            // and Applied are null. Size and Applied are sent as strings too, whatever type the
            // scan reported, so no numeric or boolean parsing happens here and no conversion error
            // can arise from them. The second argument to GetStringProperty repeats the key and
            // must be kept in step with it if a field is renamed. Adding a field means adding both
            // the check and the read with the same key.
            return new CitrixHostPatch
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
                Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
                Applied = TypesMapper.CheckFieldExists(entity, "applied") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.applied, "applied") } : null,
            };
        }
    }
}
