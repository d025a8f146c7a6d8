/*
 * Describes a named IP range with decimal StartIp and EndIp values and the RealStart and RealEnd
 * strings beside them. OnPremId mirrors IpLocationId.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class IpLocationDto : ICloudDto
    {
        public int? IpLocationId { get; set; }
        public decimal? StartIp { get; set; }
        public decimal? EndIp { get; set; }
        public string IpLocation { get; set; }
        public string RealStart { get; set; }
        public string RealEnd { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => IpLocationId;
    }
}
