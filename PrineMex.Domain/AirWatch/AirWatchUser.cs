using System.Runtime.InteropServices;
using PrineMex.Domain.AirWatch.Dto;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// A user of an AirWatch organization group (tblAirWatchUser) with the devices enrolled for them.
    /// </summary>
    [ComVisible(false)]
    public partial class AirWatchUser
    {
        public AirWatchUser()
        {
        }

        public AirWatchUser(AirWatchUserDto dto)
        {
            AirWatchId = dto.Id.Value;
            Uuid = dto.Uuid;
            OrganizationGroupId = int.TryParse(dto.LocationGroupId, out var groupId) ? groupId : 0;
            OrganizationGroupUuid = dto.OrganizationGroupUuid;
            UserName = dto.UserName;
            FirstName = dto.FirstName;
            LastName = dto.LastName;
            Status = dto.Status;
            Email = dto.Email;
            EmailUserName = dto.EmailUserName;
            SecurityType = dto.SecurityType;
            ContactNumber = dto.ContactNumber;
            MobileNumber = dto.MobileNumber;
            MessageType = dto.MessageType;
            Group = dto.Group;
            EnrolledDevicesCount = dto.EnrolledDevicesCount;
            ExternalId = dto.ExternalId;
            StagingMode = dto.StagingMode;
            DeviceStagingEnabled = dto.DeviceStagingEnabled;
            CustomAttribute1 = dto.CustomAttribute1;
            CustomAttribute2 = dto.CustomAttribute2;
            CustomAttribute3 = dto.CustomAttribute3;
            CustomAttribute4 = dto.CustomAttribute4;
            CustomAttribute5 = dto.CustomAttribute5;
        }

        public int Id { get; set; }
        public int AirWatchId { get; set; }
        public string Uuid { get; set; }
        public int OrganizationGroupId { get; set; }
        public string OrganizationGroupUuid { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Status { get; set; }
        public string Email { get; set; }
        public string EmailUserName { get; set; }
        public string SecurityType { get; set; }
        public string ContactNumber { get; set; }
        public string MobileNumber { get; set; }
        public string MessageType { get; set; }
        public string Group { get; set; }
        public string EnrolledDevicesCount { get; set; }
        public int? ExternalId { get; set; }
        public string StagingMode { get; set; }
        public string DeviceStagingEnabled { get; set; }
        public string CustomAttribute1 { get; set; }
        public string CustomAttribute2 { get; set; }
        public string CustomAttribute3 { get; set; }
        public string CustomAttribute4 { get; set; }
        public string CustomAttribute5 { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AirWatchDevice> AirWatchDevices { get; private set; } = new List<AirWatchDevice>();

        public void SetAirWatchDevices(List<AirWatchDevice> devices) => AirWatchDevices = devices ?? new List<AirWatchDevice>();
    }
}
