using System.Runtime.InteropServices;
using PrineMex.Domain.AirWatch.Dto;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// A device an AirWatch scan found (tblAirWatchDevice) with its applications.
    /// </summary>
    [ComVisible(false)]
    public partial class AirWatchDevice
    {
        public AirWatchDevice()
        {
        }

        public AirWatchDevice(Device dto)
        {
            DeviceId = dto.Id.Value;
            OrganizationGroupId = dto.LocationGroupId?.Id?.Value ?? 0;
            UserId = dto.UserId?.Id?.Value;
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
            Platform = dto.Platform ?? dto.PlatformId?.Name;
            Model = dto.Model;
            OsVersion = dto.OperatingSystem;
            PhoneNumber = dto.PhoneNumber;
            LastSeen = dto.LastSeen;
            EnrollmentStatus = dto.EnrollmentStatus;
            ComplianceStatus = dto.ComplianceStatus;
            CompromisedStatus = dto.CompromisedStatus;
            LastEnrolledOn = dto.LastEnrolledOn;
        }

        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationGroupId { get; set; }
        public int? UserId { get; set; }
        public int? AssetId { get; set; }
        public string Uuid { get; set; }
        public string Udid { get; set; }
        public string SerialNumber { get; set; }
        public string MacAddress { get; set; }
        public string Imei { get; set; }
        public string AssetNumber { get; set; }
        public string DeviceFriendlyName { get; set; }
        public string LocationGroupName { get; set; }
        public string UserName { get; set; }
        public string UserEmailAddress { get; set; }
        public string Ownership { get; set; }
        public string Platform { get; set; }
        public string Model { get; set; }
        public string OsVersion { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? LastSeen { get; set; }
        public string EnrollmentStatus { get; set; }
        public string ComplianceStatus { get; set; }
        public string CompromisedStatus { get; set; }
        public DateTime? LastEnrolledOn { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AirWatchApplication> AirWatchApplications { get; private set; } = new List<AirWatchApplication>();

        public void SetDeviceApplications(List<AirWatchApplication> applications) => AirWatchApplications = applications ?? new List<AirWatchApplication>();
    }
}
