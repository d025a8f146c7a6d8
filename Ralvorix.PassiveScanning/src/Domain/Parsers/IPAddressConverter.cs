using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ralvorix.PassiveScanning.Domain.Parsers
{
	public class IPAddressConverter : JsonConverter
	{
		public IPAddressConverter()
		{
		}

		public override bool CanConvert(Type objectType)
		{
			if (objectType == typeof(IPAddress))
			{
				return true;
			}
			if (objectType == typeof(List<IPAddress>))
			{
				return true;
			}
			return false;
		}

		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
		{
			if (objectType == typeof(IPAddress))
			{
				if (reader.TokenType == JsonToken.Null)
				{
					return null;
				}
				// IPAddress.Parse throws on text that is not a valid address.
				return IPAddress.Parse(JToken.Load(reader).ToString());
			}
			if (objectType == typeof(List<IPAddress>))
			{
				return JToken.Load(reader).Select((JToken t) => IPAddress.Parse(t.ToString())).ToList();
			}
			// Any other type throws. CanConvert limits the converter to the two types above.
			throw new NotImplementedException();
		}

		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			if (value.GetType() == typeof(IPAddress))
			{
				JToken.FromObject(value.ToString()).WriteTo(writer, Array.Empty<JsonConverter>());
			}
			else if (value.GetType() == typeof(List<IPAddress>))
			{
				JToken.FromObject(((List<IPAddress>)value).Select((IPAddress t) => t.ToString()).ToList()).WriteTo(writer, Array.Empty<JsonConverter>());
			}
			else
				throw new NotImplementedException();
		}
	}
}
