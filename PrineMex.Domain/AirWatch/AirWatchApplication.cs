using System.Runtime.InteropServices;
using PrineMex.Domain.AirWatch.Dto;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// An application installed on an AirWatch device (tblAirWatchApplication).
    /// </summary>
    [ComVisible(false)]
    public partial class AirWatchApplication
    {
        public AirWatchApplication()
        {
        }

        public AirWatchApplication(DeviceApp dto)
        {
            Name = dto.ApplicationName;
            Version = dto.Version;
            BuildVersion = dto.BuildVersion;
            Status = dto.Status;
            Size = dto.Size;
            ApplicationIdentifier = dto.ApplicationIdentifier;
            Type = dto.Type;
            IsManaged = dto.IsManaged;
        }

        public int Id { get; set; }
        public int AirWatchDeviceId { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string BuildVersion { get; set; }
        public string Status { get; set; }
        public long? Size { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string Type { get; set; }
        public bool? IsManaged { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
