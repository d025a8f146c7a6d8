/*
 * Request body for device recognition, carrying the input devices and networks as two separately
 * named JSON lists.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos;

public class DevRecogQuery
{
    [JsonProperty("devices")]
    public IList<InputDevice>? Devices { get; set; }

    [JsonProperty("networks")]
    public IList<InputNetwork>? Networks { get; set; }
}
