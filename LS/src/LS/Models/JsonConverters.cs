using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models
{
    /// <summary>
    /// Writes a referenced object of an event as its id, so the calendar's JSON does not carry
    /// the whole ticket, event type, agent or team graph. The constructor takes the name of the
    /// event property the converter stands on, as the attributes on Event give it.
    /// </summary>
    public abstract class JsonIdConverter<T> : JsonConverter where T : class
    {
        protected JsonIdConverter(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException(GetType().Name + " only writes.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                WriteId(writer, (T)value);
        }

        protected abstract void WriteId(JsonWriter writer, T value);
    }

    public class JsonTicketConverter : JsonIdConverter<Ticket>
    {
        public JsonTicketConverter(string propertyName) : base(propertyName) { }

        protected override void WriteId(JsonWriter writer, Ticket value) => writer.WriteValue(value.TicketID);
    }

    public class JsonEventTypeConverter : JsonIdConverter<EventType>
    {
        public JsonEventTypeConverter(string propertyName) : base(propertyName) { }

        protected override void WriteId(JsonWriter writer, EventType value) => writer.WriteValue(value.EventTypeID);
    }

    public class JsonAgentConverter : JsonIdConverter<Agent>
    {
        public JsonAgentConverter(string propertyName) : base(propertyName) { }

        protected override void WriteId(JsonWriter writer, Agent value) => writer.WriteValue(value.AgentID);
    }

    /// <summary>Writes the teams of an event as the list of their ids.</summary>
    public class JsonTeamsConverter : JsonIdConverter<Dictionary<int, EventTeam>>
    {
        public JsonTeamsConverter(string propertyName) : base(propertyName) { }

        protected override void WriteId(JsonWriter writer, Dictionary<int, EventTeam> value)
        {
            writer.WriteStartArray();
            foreach (int id in value.Keys)
                writer.WriteValue(id);
            writer.WriteEndArray();
        }
    }

    /// <summary>Writes whole numbers as strings, so JavaScript reads them without losing digits.</summary>
    public class LargeIntConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int) || objectType == typeof(long) || objectType == typeof(ulong);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException("LargeIntConverter only writes.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
