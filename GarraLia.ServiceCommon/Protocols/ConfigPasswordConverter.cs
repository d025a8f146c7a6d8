using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarraLia.ServiceCommon.Business;
using GarraLia.ServiceCommon.Utils;

namespace GarraLia.ServiceCommon.Protocols
{
    /// <summary>
    /// Reads a configuration whose passwords (string properties named ...Password) this machine
    /// protected before it sent the configuration to the control station.
    /// </summary>
    public class ConfigPasswordConverter : JsonConverter
    {
        private readonly PasswordManager _passwordManager;

        public ConfigPasswordConverter(IServicePlatformFactory platformFactory)
        {
            _passwordManager = platformFactory.PasswordManager;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IConfiguration).IsAssignableFrom(objectType);
        }

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject json = JObject.Load(reader);
            foreach (JProperty password in json.Descendants().OfType<JProperty>()
                         .Where(p => p.Name.EndsWith("Password", StringComparison.Ordinal) && p.Value.Type == JTokenType.String).ToList())
            {
                password.Value = _passwordManager.Decrypt((string) password.Value);
            }
            object configuration = existingValue ?? Activator.CreateInstance(objectType);
            serializer.Populate(json.CreateReader(), configuration);
            return configuration;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
