using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AirWatch.Dto;
using PrineMex.Domain.VMwareWorkspaceOneUem.Dto;

namespace PrineMex.Domain.VMwareWorkspaceOneUem
{
    // What the Workspace ONE agent (088) and the save (075 VMwareWorkspaceOneUemManager) build and set on the scanned
    // entities: the entities made from the REST answers, the links between them and the
    // asset a device is stored as. The members without a column are not mapped.

    public partial class VMwareWorkspaceOneUemDevice
    {
        public VMwareWorkspaceOneUemDevice()
        {
        }

        public VMwareWorkspaceOneUemDevice(Device dto)
        {
            DeviceId = dto.Id.Value;
            Uuid = dto.Uuid;
            Udid = dto.Udid;
            SerialNumber = dto.SerialNumber;
            MacAddress = dto.MacAddress;
            Imei = dto.Imei;
            AssetNumber = dto.AssetNumber;
            DeviceFriendlyName = dto.DeviceFriendlyName;
            LocationGroupName = dto.LocationGroupName;
            UserName = dto.UserName;
            UserEmailAddress = dto.UserEmailAddress;
            Ownership = dto.Ownership;
            Platform = dto.Platform;
            Model = dto.Model;
            OsVersion = dto.OperatingSystem;
            PhoneNumber = dto.PhoneNumber;
            LastSeen = dto.LastSeen;
            EnrollmentStatus = dto.EnrollmentStatus;
            ComplianceStatus = dto.ComplianceStatus;
            CompromisedStatus = dto.CompromisedStatus;
            LastEnrolledOn = dto.LastEnrolledOn;
            OrganizationGroupId = dto.LocationGroupId?.Id?.Value ?? 0;
            UserId = dto.UserId?.Id?.Value ?? 0;
            VMwareWorkspaceOneUemUserUuid = dto.UserId?.Uuid;
            VMwareWorkspaceOneUemOrganizationGroup = new VMwareWorkspaceOneUemOrganizationGroup
            {
                OrganizationGroupId = OrganizationGroupId,
                Uuid = dto.LocationGroupId?.Uuid,
                Name = dto.LocationGroupId?.Name ?? dto.LocationGroupName
            };
        }

        /// <summary>The API id of the device's organization group; null when the device names none.</summary>
        [NotMapped]
        public int? OrganizationalGroupId => OrganizationGroupId > 0 ? OrganizationGroupId : null;

        /// <summary>The uuid of the device's user, by which the save finds the stored user.</summary>
        [NotMapped]
        public string VMwareWorkspaceOneUemUserUuid { get; set; }

        /// <summary>The organization group the device names (its API id and uuid).</summary>
        [NotMapped]
        public VMwareWorkspaceOneUemOrganizationGroup VMwareWorkspaceOneUemOrganizationGroup { get; set; }

        /// <summary>Takes the device's address from its network adapters: the first with an IP address.</summary>
        public void SetNetworkInfo(List<DeviceNetworkInfo> networkInfos)
        {
            var adapter = networkInfos?.FirstOrDefault(n => !string.IsNullOrWhiteSpace(n.IPAddress));
            if (adapter is null)
            {
                return;
            }

            IpAddress = adapter.IPAddress;
            if (string.IsNullOrWhiteSpace(MacAddress))
            {
                MacAddress = adapter.MACAddress;
            }
        }

        public void SetDeviceApplications(List<VMwareWorkspaceOneUemApplication> applications) => VMwareWorkspaceOneUemApplications = applications;

        public void SetAsset(Asset asset) => Asset = asset;

        /// <summary>Links the device to the asset it is stored as.</summary>
        public void SetAssetProperties(Asset asset)
        {
            Asset = asset;
            AssetId = asset?.Id > 0 ? asset.Id : AssetId;
        }

        /// <summary>Links the device to the asset an LS Agent scan owns.</summary>
        public void SetDalteLorOwnedAsset(int assetId)
        {
            AssetId = assetId;
            IsDalteLorExclusive = true;
        }

        public void SetLastChanged(DateTime lastChanged) => LastChanged = lastChanged;

        public void SetVMwareWorkspaceOneUemOrganizationGroupId(int organizationGroupId) => VMwareWorkspaceOneUemOrganizationGroupId = organizationGroupId;

        public void SetVMwareWorkspaceOneUemUserId(int? userId) => VMwareWorkspaceOneUemUserId = userId;
    }

    public partial class VMwareWorkspaceOneUemOrganizationGroup
    {
        public VMwareWorkspaceOneUemOrganizationGroup()
        {
        }

        public VMwareWorkspaceOneUemOrganizationGroup(VMwareWorkspaceOneUemOrganizationGroupDto dto)
        {
            OrganizationGroupId = dto.Id.Value;
            Uuid = dto.Uuid;
            Name = dto.Name;
            LocationGroupType = dto.LocationGroupType;
            Country = dto.Country;
            Locale = dto.Locale;
            CreatedOn = dto.CreatedOn;
            LgLevel = int.TryParse(dto.LgLevel, out var level) ? level : 0;
            Users = dto.Users;
            Admins = dto.Admins;
            Devices = dto.Devices;
        }

        public void SetVMwareWorkspaceOneUemUsers(List<VMwareWorkspaceOneUemUser> users) => VMwareWorkspaceOneUemUsers = users;

        public void SetLastChanged(DateTime lastChanged) => LastChanged = lastChanged;
    }

    public partial class VMwareWorkspaceOneUemUser
    {
        public VMwareWorkspaceOneUemUser()
        {
        }

        public VMwareWorkspaceOneUemUser(VMwareWorkspaceOneUemUserDto dto)
        {
            Uuid = dto.Uuid;
            OrganizationGroupId = int.TryParse(dto.LocationGroupId, out var groupId) ? groupId : 0;
        }

        /// <summary>The API id of the user's organization group.</summary>
        [NotMapped]
        public int OrganizationGroupId { get; set; }

        [NotMapped]
        public DateTime LastChanged { get; set; }

        [NotMapped]
        public List<VMwareWorkspaceOneUemDevice> VMwareWorkspaceOneUemDevices { get; set; } = new List<VMwareWorkspaceOneUemDevice>();

        public void SetVMwareWorkspaceOneUemDevices(List<VMwareWorkspaceOneUemDevice> devices) => VMwareWorkspaceOneUemDevices = devices;
    }

    public partial class VMwareWorkspaceOneUemApplication
    {
        public VMwareWorkspaceOneUemApplication()
        {
        }

        public VMwareWorkspaceOneUemApplication(DeviceApp app)
        {
            Name = app.ApplicationName;
            Version = app.Version;
            BuildVersion = app.BuildVersion;
            Status = app.Status;
            Size = app.Size;
            ApplicationIdentifier = app.ApplicationIdentifier;
            Type = app.Type;
            IsManaged = app.IsManaged;
        }

        /// <summary>The user of the device the application is on.</summary>
        [NotMapped]
        public VMwareWorkspaceOneUemUser VMwareWorkspaceOneUemUser { get; set; }
    }
}
