using Newtonsoft.Json;

namespace PrineMex.Utilities.JSON
{
    /// <summary>
    /// JSON text of request bodies and stored fingerprint data.
    /// </summary>
    public static class JsonSerializers
    {
        private static readonly JsonSerializerSettings WithoutNullValues = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>The object's JSON text, leaving out members whose value is null.</summary>
        public static string SerializeObjectWithoutNullValues(object value)
        {
            return JsonConvert.SerializeObject(value, WithoutNullValues);
        }
    }
}
