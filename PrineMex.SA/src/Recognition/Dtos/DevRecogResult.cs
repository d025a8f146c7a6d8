/*
 * Response body for device recognition, returning output devices and networks under the same JSON
 * keys as the query.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos;

public class DevRecogResult
{
    [JsonProperty("devices")]
    public IList<OutputDevice>? Devices { get; set; }

    [JsonProperty("networks")]
    public IList<OutputNetwork>? Networks { get; set; }
}
