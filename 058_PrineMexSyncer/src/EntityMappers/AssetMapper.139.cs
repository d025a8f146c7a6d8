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
// using Ralvorix.Scanning.GRPC; (no file holds this name)
// using PrineMex.Syncer.Controllers; (no file holds this name)
// using PrineMex.Syncer.Services; (no file holds this name)
using Ralvorix.Sync.GRPC;
// using Ralvorix.Sync.GRPC.Sync; (no file holds this name)
// using Ralvorix.Utilities; (no file holds this name)
using Microsoft.Data.SqlClient;
using Newtonsoft.Json.Linq;
using SqlKata.Compilers;
// using SqlKata.Execution; (no file holds this name)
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
// using static PrineMex.Syncer.Controllers.AuthService; (no file holds this name)
// using static PrineMex.Syncer.Grpc.Helpers; (no file holds this name)
using CitrixHostPatch = Ralvorix.Asset.GRPC.CitrixHostPatch;
// using Client = Ralvorix.Asset.GRPC.Client; (no file holds this name)
// using ClientAudit = Ralvorix.AssetCommon.GRPC.ClientAudit; (no file holds this name)
// using ClientLicense = Ralvorix.AssetCommon.GRPC.ClientLicense; (no file holds this name)
// using CloudServer = Ralvorix.Asset.GRPC.CloudServer; (no file holds this name)
// using Component = Ralvorix.AssetCommon.GRPC.Component; (no file holds this name)
// using Container = Ralvorix.AssetCommon.GRPC.Container; (no file holds this name)
// using ContainerHost = Ralvorix.AssetCommon.GRPC.ContainerHost; (no file holds this name)
// using ControlledGroup = Ralvorix.Asset.GRPC.ControlledGroup; (no file holds this name)
// using MailServer = Ralvorix.Asset.GRPC.MailServer; (no file holds this name)
// using MailServerMailbox = Ralvorix.Asset.GRPC.MailServerMailbox; (no file holds this name)
// using MobileDevice = Ralvorix.AssetCommon.GRPC.MobileDevice; (no file holds this name)
// using NetworkDevice = Ralvorix.Asset.GRPC.NetworkDevice; (no file holds this name)
// using NetworkDeviceClient = Ralvorix.Asset.GRPC.NetworkDeviceClient; (no file holds this name)
// using NetworkDeviceDetail = Ralvorix.Asset.GRPC.NetworkDeviceDetail; (no file holds this name)
// using NetworkInterface = Ralvorix.AssetCommon.GRPC.NetworkInterface; (no file holds this name)
// using NetworkInterfaceIpaddress = Ralvorix.AssetCommon.GRPC.NetworkInterfaceIpaddress; (no file holds this name)
// using NetworkProperty = Ralvorix.AssetCommon.GRPC.NetworkProperty; (no file holds this name)
// using NetworkPropertyOption = Ralvorix.AssetCommon.GRPC.NetworkPropertyOption; (no file holds this name)
// using NetworkScheduler = Ralvorix.Asset.GRPC.NetworkScheduler; (no file holds this name)
// using NetworkSchedulerDateTrigger = Ralvorix.Asset.GRPC.NetworkSchedulerDateTrigger; (no file holds this name)
// using NetworkSchedulerDaysInterval = Ralvorix.Asset.GRPC.NetworkSchedulerDaysInterval; (no file holds this name)
// using NetworkSchedulerDaysOfWeek = Ralvorix.Asset.GRPC.NetworkSchedulerDaysOfWeek; (no file holds this name)
// using NetworkSchedulerDaysOfWeekDay = Ralvorix.Asset.GRPC.NetworkSchedulerDaysOfWeekDay; (no file holds this name)
// using NetworkSchedulerMonths = Ralvorix.Asset.GRPC.NetworkSchedulerMonths; (no file holds this name)
// using NetworkSchedulerMonthsDayOfMonth = Ralvorix.Asset.GRPC.NetworkSchedulerMonthsDayOfMonth; (no file holds this name)
// using NetworkSchedulerMonthsDayOfWeek = Ralvorix.Asset.GRPC.NetworkSchedulerMonthsDayOfWeek; (no file holds this name)
// using NetworkSchedulerOneTime = Ralvorix.Asset.GRPC.NetworkSchedulerOneTime; (no file holds this name)
// using NetworkSchedulerStringList = Ralvorix.Scanning.GRPC.NetworkSchedulerStringList; (no file holds this name)
// using NetworkSchedulerStringListItem = Ralvorix.Scanning.GRPC.NetworkSchedulerStringListItem; (no file holds this name)
using NullableString = Ralvorix.Stream.GRPC.NullableString;
// using OperatingSystem = Ralvorix.AssetCommon.GRPC.OperatingSystem; (no file holds this name)
// using PatchStatusLinuxPatchCollection = Ralvorix.AssetCommon.GRPC.PatchStatusLinuxPatchCollection; (no file holds this name)
// using PatchStatusLinuxPatchDetail = Ralvorix.AssetCommon.GRPC.PatchStatusLinuxPatchDetail; (no file holds this name)
// using PhysicalMemoryBank = Ralvorix.AssetCommon.GRPC.PhysicalMemoryBank; (no file holds this name)
// using PhysicalMemoryModule = Ralvorix.AssetCommon.GRPC.PhysicalMemoryModule; (no file holds this name)
// using PhysicalStorageController = Ralvorix.AssetCommon.GRPC.PhysicalStorageController; (no file holds this name)
// using PhysicalStorageDevice = Ralvorix.AssetCommon.GRPC.PhysicalStorageDevice; (no file holds this name)
// using PrinterSourceComponent = Ralvorix.AssetCommon.GRPC.PrinterSourceComponent; (no file holds this name)
// using PropertyField = Ralvorix.Asset.GRPC.PropertyField; (no file holds this name)
// using RfidTag = Ralvorix.Asset.GRPC.RfidTag; (no file holds this name)
using Task = System.Threading.Tasks.Task;
using User = Ralvorix.Asset.GRPC.User;
// using UserLicense = Ralvorix.Asset.GRPC.UserLicense; (no file holds this name)
// using UserLicenseUsageData = Ralvorix.Asset.GRPC.UserLicenseUsageData; (no file holds this name)
// using Volume = Ralvorix.AssetCommon.GRPC.Volume; (no file holds this name)
// using VolumeFolderRedirection = Ralvorix.Asset.GRPC.VolumeFolderRedirection; (no file holds this name)
// using VolumeFolderRedirectionFile = Ralvorix.Asset.GRPC.VolumeFolderRedirectionFile; (no file holds this name)
// using VolumeFolderRedirectionUser = Ralvorix.Asset.GRPC.VolumeFolderRedirectionUser; (no file holds this name)
// using VolumeFolderRedirectionV2 = Ralvorix.Asset.GRPC.VolumeFolderRedirectionV2; (no file holds this name)
// using VolumeFolderRedirectionV2User = Ralvorix.Asset.GRPC.VolumeFolderRedirectionV2User; (no file holds this name)
// using VolumeUser = Ralvorix.Asset.GRPC.VolumeUser; (no file holds this name)
// using VolumeUserQuota = Ralvorix.Asset.GRPC.VolumeUserQuota; (no file holds this name)
// using VolumeUserQuotaV2 = Ralvorix.Asset.GRPC.VolumeUserQuotaV2; (no file holds this name)
// using VolumeUserQuotaV2Volume = Ralvorix.Asset.GRPC.VolumeUserQuotaV2Volume; (no file holds this name)
// using VolumeUserUsage = Ralvorix.Asset.GRPC.VolumeUserUsage; (no file holds this name)
// using VolumeUserUsageVolume = Ralvorix.Asset.GRPC.VolumeUserUsageVolume; (no file holds this name)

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
