using System.Runtime.InteropServices;
using PrineMex.Domain.AirWatch.Dto;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// An AirWatch organization group (tblAirWatchOrganizationGroup) with the devices and users the scan put in it.
    /// </summary>
    [ComVisible(false)]
    public partial class AirWatchOrganizationGroup
    {
        public AirWatchOrganizationGroup()
        {
        }

        public AirWatchOrganizationGroup(AirWatchOrganizationGroupDto dto)
        {
            OrganizationGroupId = dto.Id.Value;
            Uuid = dto.Uuid;
            Name = dto.Name;
            LocationGroupType = dto.LocationGroupType;
            Country = dto.Country;
            Locale = dto.Locale;
            CreatedOn = dto.CreatedOn;
            LgLevel = dto.LgLevel;
            Users = dto.Users;
            Admins = dto.Admins;
            Devices = dto.Devices;
        }

        public int Id { get; set; }
        public int OrganizationGroupId { get; set; }
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string LocationGroupType { get; set; }
        public string Country { get; set; }
        public string Locale { get; set; }
        public string CreatedOn { get; set; }
        public string LgLevel { get; set; }
        public string Users { get; set; }
        public string Admins { get; set; }
        public string Devices { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AirWatchDevice> AirWatchDevices { get; private set; } = new List<AirWatchDevice>();
        public List<AirWatchUser> AirWatchUsers { get; private set; } = new List<AirWatchUser>();

        public void SetAirWatchDevices(List<AirWatchDevice> devices) => AirWatchDevices = devices ?? new List<AirWatchDevice>();

        public void SetAirWatchUsers(List<AirWatchUser> users) => AirWatchUsers = users ?? new List<AirWatchUser>();
    }
}
