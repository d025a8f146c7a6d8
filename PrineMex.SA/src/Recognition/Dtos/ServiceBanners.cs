using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// The small service parts of a recognition request, as the communicator fills them. JSON names follow the
    /// lower-case form of the neighbouring DTOs.
    /// </summary>
    public class Netbios
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class Smb
    {
        [JsonProperty("nativeos")]
        public string NativeOS { get; set; }

        [JsonProperty("nativelm")]
        public string NativeLM { get; set; }
    }

    public class Ssh
    {
        [JsonProperty("banner")]
        public string Banner { get; set; }
    }

    public class Telnet
    {
        [JsonProperty("banner")]
        public string Banner { get; set; }
    }

    /// <summary>
    /// One recognized device of a recognition result.
    /// </summary>
    public class OutputDevice
    {
        [JsonProperty("mac")]
        public string Mac { get; set; }

        [JsonProperty("device-id")]
        public System.Guid DeviceId { get; set; }

        [JsonProperty("recognition")]
        public DeviceRecognition Recognition { get; set; }
    }
}
