/*
 * Nested smart_home block of a catalog model. The nullable flags keep "not stated" apart from
 * false. CatalogModelDto.CopyTo later stores the two language lists as JSON strings and copies
 * each handle unchanged.
 */
#nullable enable
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class CatalogModelSmartHomeDto
    {
        [JsonProperty("apple_home_kit")]
        public bool? AppleHomeKit { get; set; }

        [JsonProperty("ifttt_handle")]
        public string? IftttHandle { get; set; }

        [JsonProperty("homeass_handle")]
        public string? HomeAssistantHandle { get; set; }

        [JsonProperty("openhab_handle")]
        public string? OpenHabHandle { get; set; }

        [JsonProperty("amazon_alexa")]
        public bool? AmazonAlexa { get; set; }

        [JsonProperty("amazon_alexa_langs")]
        public List<string>? AmazonAlexaLanguageCodes { get; set; }

        [JsonProperty("google_ass")]
        public bool? GoogleAssistant { get; set; }

        [JsonProperty("google_ass_langs")]
        public List<string>? GoogleAssistantLanguageCodes { get; set; }
    }
}
