using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.Domain.Bonjour
{
    /// <summary>
    /// One service a device advertises over Bonjour, as stored in its Bonjour fingerprint. Each field of that
    /// fingerprint is kept as it was read and written back unchanged.
    /// </summary>
    public class BonjourService
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }
}
