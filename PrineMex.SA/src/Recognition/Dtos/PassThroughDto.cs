using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// A part of the recognition request that the communicator reads whole from a fingerprint's JSON: each of its
    /// fields is kept as it was read and sent on unchanged.
    /// </summary>
    public abstract class PassThroughDto
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }

    /// <summary>SNMP fingerprint data ("snmp").</summary>
    public class Snmp : PassThroughDto { }

    /// <summary>UPnP fingerprint data (one entry of "upnp").</summary>
    public class Upnp : PassThroughDto { }

    /// <summary>User-given device details ("usercustom").</summary>
    public class UserCustom : PassThroughDto { }

    /// <summary>Point-of-care testing data ("poct").</summary>
    public class PoctInput : PassThroughDto { }

    /// <summary>The networks part of a recognition result ("networks").</summary>
    public class OutputNetwork : PassThroughDto { }
}
