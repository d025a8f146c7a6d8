/*
 * Shared Json.NET settings that leave null-valued properties out of the serialized output.
 */
using Newtonsoft.Json;

namespace PrineMex.Utilities.JSON
{
  public static class SerializerSettings
  {
    public static readonly JsonSerializerSettings Aws = new JsonSerializerSettings
    {
      NullValueHandling = NullValueHandling.Ignore
    };
  }
}
