/*
 * Json.NET converter that HTML-encodes every string it writes, so "a<b" is written as "a&lt;b". It
 * only serializes: ReadJson throws NotSupportedException.
 */
using System;
using System.Web;
using Newtonsoft.Json;

namespace LS.Extensions
{
    public class HtmlEncodeStringPropertiesConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanConvert(Type objectType)
        {
            // Only string values go through this converter; all other types keep Json.NET's
            // default handling.
            return objectType == typeof(string);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(HttpUtility.HtmlEncode(value.ToString()));
        }
    }
}
