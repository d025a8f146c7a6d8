/*
 * Holds DHCP fingerprint fields for a device, keyed for JSON: hostname, vendor, parameter string
 * and MUD value.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos;

public class Dhcp
{
    [JsonProperty("hostname")]
    public string? Hostname { get; set; }

    [JsonProperty("vendor")]
    public string? Vendor { get; set; }

    [JsonProperty("params")]
    public string? Params { get; set; }

    [JsonProperty("mud")]
    public string? Mud { get; set; }
}
