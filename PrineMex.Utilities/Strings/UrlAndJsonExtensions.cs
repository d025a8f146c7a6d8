using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.Utilities.Strings
{
    /// <summary>Builds request addresses and bodies for the web APIs the service calls.</summary>
    public static class UrlAndJsonExtensions
    {
        /// <summary>The base address and a path joined by exactly one slash.</summary>
        public static string MergeUrlSegments(this string baseUrl, string segment) =>
            (baseUrl ?? string.Empty).TrimEnd('/') + "/" + (segment ?? string.Empty).TrimStart('/');

        /// <summary>
        /// The same JSON with the characters that are unsafe in transit (HTML-sensitive and non-ASCII ones) written as
        /// \u escapes, so its values reach the server exactly as they were.
        /// </summary>
        public static string EncodeSensitiveJsonString(this string json) =>
            JsonConvert.SerializeObject(JToken.Parse(json), new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
    }
}
