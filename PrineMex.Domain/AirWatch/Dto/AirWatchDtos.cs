namespace PrineMex.Domain.AirWatch.Dto
{
    // The AirWatch (Workspace ONE UEM) REST answers as the AirWatch agent reads them (JSON names = property names).

    /// <summary>
    /// An id as the REST API wraps it: { "Value": 12 }.
    /// </summary>
    public class AirWatchId
    {
        public int Value { get; set; }
    }

    /// <summary>
    /// A reference to another entity: { "Id": { "Value": 12 }, "Name": "...", "Uuid": "..." }.
    /// </summary>
    public class AirWatchReference
    {
        public AirWatchId Id { get; set; }
        public string Name { get; set; }
        public string Uuid { get; set; }
    }

    /// <summary>
    /// One page of the device list.
    /// </summary>
    public class AirWatchDeviceDto
    {
        public List<Device> Devices { get; set; } = new List<Device>();
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int Total { get; set; }
    }

    /// <summary>
    /// A device of the device list (or the answer for one device).
    /// </summary>
    public class Device
    {
        public AirWatchId Id { get; set; }
        public string Uuid { get; set; }
        public string Udid { get; set; }
        public string SerialNumber { get; set; }
        public string MacAddress { get; set; }
        public string Imei { get; set; }
        public string AssetNumber { get; set; }
        public string DeviceFriendlyName { get; set; }
        public string LocationGroupName { get; set; }
        public AirWatchReference LocationGroupId { get; set; }
        public AirWatchReference UserId { get; set; }
        public string UserName { get; set; }
        public string UserEmailAddress { get; set; }
        public string Ownership { get; set; }
        public AirWatchReference PlatformId { get; set; }
        public string Platform { get; set; }
        public string Model { get; set; }
        public string OperatingSystem { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? LastSeen { get; set; }
        public string EnrollmentStatus { get; set; }
        public string ComplianceStatus { get; set; }
        public string CompromisedStatus { get; set; }
        public DateTime? LastEnrolledOn { get; set; }
    }

    /// <summary>
    /// One page of a device's applications.
    /// </summary>
    public class AirWatchApplicationDto
    {
        public List<DeviceApp> DeviceApps { get; set; } = new List<DeviceApp>();
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int Total { get; set; }
    }

    public class DeviceApp
    {
        public string ApplicationName { get; set; }
        public string Version { get; set; }
        public string BuildVersion { get; set; }
        public string Status { get; set; }
        public long? Size { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string Type { get; set; }
        public bool? IsManaged { get; set; }
    }

    public class AirWatchUserDto
    {
        public AirWatchId Id { get; set; }
        public string Uuid { get; set; }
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
        public string LocationGroupId { get; set; }
        public string OrganizationGroupUuid { get; set; }
        public string EnrolledDevicesCount { get; set; }
        public int? ExternalId { get; set; }
        public string StagingMode { get; set; }
        public string DeviceStagingEnabled { get; set; }
        public string CustomAttribute1 { get; set; }
        public string CustomAttribute2 { get; set; }
        public string CustomAttribute3 { get; set; }
        public string CustomAttribute4 { get; set; }
        public string CustomAttribute5 { get; set; }
    }

    public class AirWatchOrganizationGroupDto
    {
        public AirWatchId Id { get; set; }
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
    }
}
