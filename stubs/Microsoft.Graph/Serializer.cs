// Stand-in for the Microsoft Graph v4 SDK's HttpProvider/ISerializer: only the serializer callers take from it (System.Text.Json,
// the Graph REST API's camelCase names, no nulls).
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Microsoft.Graph
{
    public interface ISerializer
    {
        string SerializeObject(object serializeableObject);

        T DeserializeObject<T>(string inputString);
    }

    public class Serializer : ISerializer
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        public string SerializeObject(object serializeableObject) =>
            serializeableObject is string text ? text : JsonSerializer.Serialize(serializeableObject, serializeableObject?.GetType() ?? typeof(object), Options);

        public T DeserializeObject<T>(string inputString) => JsonSerializer.Deserialize<T>(inputString, Options);
    }

    /// <summary>The SDK's HTTP provider, here only the holder of its serializer (the default one when none is given).</summary>
    public class HttpProvider
    {
        public HttpProvider(ISerializer serializer = null)
        {
            Serializer = serializer ?? new Serializer();
        }

        public ISerializer Serializer { get; }
    }
}
