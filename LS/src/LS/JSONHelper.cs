/*
 * Serializes objects with Json.NET and escapes text for JSON strings.
 */
namespace LS {
    using Newtonsoft.Json;

    public static class JSONHelper {
        public static string ToJSON(object obj) {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Backslashes are doubled first, so the ones added before quotes stay single.
        /// </summary>
        public static string EscapeValue(string input) {
            return input.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
