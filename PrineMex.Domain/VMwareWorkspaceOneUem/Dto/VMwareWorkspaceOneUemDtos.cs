using Newtonsoft.Json;
using PrineMex.Domain.AirWatch.Dto;

namespace PrineMex.Domain.VMwareWorkspaceOneUem.Dto
{
    // The Workspace ONE UEM REST answers as the Workspace ONE agent (088 VMwareWorkspaceOneUemServiceAgent) reads them:
    // the same REST records the AirWatch agent reads (AirWatch is the API's former name), under the names this agent uses.

    /// <summary>One page of devices/search (or the one device of devices?deviceid=).</summary>
    public class VMwareWorkspaceOneUemDeviceDto : AirWatchDeviceDto
    {
    }

    /// <summary>One page of a device's applications (devices/{id}/apps).</summary>
    public class VMwareWorkspaceOneUemApplicationDto : AirWatchApplicationDto
    {
    }

    /// <summary>A user of users/search.</summary>
    public class VMwareWorkspaceOneUemUserDto : AirWatchUserDto
    {
    }

    /// <summary>One page of users/search.</summary>
    public class VMwareWorkspaceOneUemUserSearchDto
    {
        [JsonProperty("Users")]
        public List<VMwareWorkspaceOneUemUserDto> UserDtos { get; set; } = new List<VMwareWorkspaceOneUemUserDto>();
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int Total { get; set; }
    }

    /// <summary>An organization group (system/groups/{id}).</summary>
    public class VMwareWorkspaceOneUemOrganizationGroupDto : AirWatchOrganizationGroupDto
    {
        [JsonIgnore]
        public string GroupName => Name;

        /// <summary>The group's own text id (the API's GroupId).</summary>
        [JsonProperty("GroupId")]
        public string GroupAssignedUniqueId { get; set; }
    }

    /// <summary>One page of system/infrastructure/devices/network/info/search.</summary>
    public class VMwareWorkspaceOneUemNetworkSearchDto
    {
        public List<VMwareWorkspaceOneUemDeviceNetwork> Devices { get; set; } = new List<VMwareWorkspaceOneUemDeviceNetwork>();
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int Total { get; set; }
    }

    /// <summary>The network adapters of one device.</summary>
    public class VMwareWorkspaceOneUemDeviceNetwork
    {
        public int DeviceId { get; set; }
        public List<DeviceNetworkInfo> DeviceNetworkInfos { get; set; } = new List<DeviceNetworkInfo>();
    }

    /// <summary>One network adapter of a device.</summary>
    public class DeviceNetworkInfo
    {
        public string ConnectionType { get; set; }
        public string IPAddress { get; set; }
        public string MACAddress { get; set; }
        public string Name { get; set; }
        public string Vendor { get; set; }
    }

    public static class VMwareWorkspaceOneUemDeviceDtoExtensions
    {
        /// <summary>A device the scan can store: it has its API id and its uuid (the agent keys devices by both).</summary>
        public static bool IsValid(this Device device)
        {
            return device?.Id != null && !string.IsNullOrWhiteSpace(device.Uuid);
        }
    }
}
