using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.Utilities.JSON
{
  public static class JsonHelper
  {
    /// <summary>
    /// The value of the first property named key (case-insensitive) at any depth of the object: the
    /// plain text of a simple value, the JSON text of an object or array; null when there is none.
    /// </summary>
    public static string GetJObjectByKey(JObject jObject, string key)
    {
      var property = jObject?.Descendants().OfType<JProperty>()
        .FirstOrDefault(p => string.Equals(p.Name, key, StringComparison.OrdinalIgnoreCase));
      if (property == null || property.Value.Type == JTokenType.Null)
        return null;
      return property.Value is JValue value ? value.ToString(System.Globalization.CultureInfo.InvariantCulture) : property.Value.ToString(Formatting.None);
    }
  }
}
