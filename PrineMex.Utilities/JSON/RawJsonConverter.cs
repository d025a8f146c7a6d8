/*
 * Writes string values into JSON raw: the text goes out unquoted and unescaped, so it must already
 * be valid JSON.
 */
using System;
using Newtonsoft.Json;

namespace PrineMex.Utilities.JSON
{
  public class RawJsonConverter : JsonConverter
  {
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      writer.WriteRawValue(value.ToString());
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      throw new NotSupportedException();
    }

    public override bool CanConvert(Type objectType)
    {
      return (typeof(string).IsAssignableFrom(objectType));
    }

    /// <summary>
    /// False keeps Json.NET from calling ReadJson, which throws.
    /// </summary>
    public override bool CanRead => false;
  }
}
