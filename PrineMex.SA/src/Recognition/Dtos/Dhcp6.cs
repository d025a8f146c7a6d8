/*
 * Holds DHCPv6 fingerprint fields for JSON and builds them from the passive-scanning Dhcpv6Info
 * through MapFromDhcp6Info.
 */
using Newtonsoft.Json;
using Ralvorix.PassiveScanning.Domain;

namespace PrineMex.SA.Recognition.Dtos;

public class Dhcp6
{
    [JsonProperty("hostname")]
    public string? Hostname { get; set; }

    [JsonProperty("messageType")]
    public int MessageType { get; set; }

    [JsonProperty("optionsRequest")]
    public string? OptionsRequest { get; set; }

    [JsonProperty("vendor")]
    public string? Vendor { get; set; }

    [JsonProperty("options")]
    public string? Options { get; set; }

    [JsonProperty("enterpriseId")]
    public int EnterpriseId { get; set; }

    [JsonProperty("mud")]
    public string? Mud { get; set; }

    /// <summary>
    /// Copies the vendor, option request list, message type, vendor option data and MUD value.
    /// Hostname is left null by this mapping.
    /// </summary>
    public static Dhcp6 MapFromDhcp6Info(Dhcpv6Info info)
    {
        var dhcp6 = new Dhcp6
        {
            Vendor = info.Vendor,
            OptionsRequest = info.OptionRequestList,
            MessageType = info.MessageType,
            Options = info.VendorOptionData,
            Mud = info.Mud
        };

        // EnterpriseNumber arrives as a string. "9" sets EnterpriseId to 9, while a non-numeric or
        // null value leaves it at 0.
        if (int.TryParse(info.EnterpriseNumber, out var enterpriseId))
        {
            dhcp6.EnterpriseId = enterpriseId;
        }
        
        return dhcp6;
    }
}
