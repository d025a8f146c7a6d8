// The value conversions of the mappers. A mapper passes either the record (a SyncObject) and a
// property name, or the property's value itself and its name.
using System.Globalization;
using System.Net;
using PrineMex.Syncer.Extensions;

namespace PrineMex.Syncer.EntityMappers
{
    public static class TypesMapper
    {
        /// <summary>
        /// True when the record holds a value (not null) under the name.
        /// </summary>
        public static bool CheckFieldExists(object entity, string propertyName)
        {
            return entity is SyncObject syncObject && syncObject.TryGetValue(propertyName, out var value) && value != null && value != DBNull.Value;
        }

        public static string GetStringProperty(object entity, string propertyName)
        {
            var value = GetValue(entity, propertyName);
            return value switch
            {
                null => string.Empty,
                DateTime date => ToUtc(date).ToISOString(),
                IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString()
            };
        }

        /// <summary>
        /// A date as an ISO 8601 UTC string (the database keeps UTC dates).
        /// </summary>
        public static string GetDateTimeProperty(object entity, string propertyName)
        {
            var value = GetValue(entity, propertyName);
            return value switch
            {
                null => string.Empty,
                DateTime date => ToUtc(date).ToISOString(),
                DateTimeOffset date => date.UtcDateTime.ToISOString(),
                _ => ToUtc(Convert.ToDateTime(value, CultureInfo.InvariantCulture)).ToISOString()
            };
        }

        /// <summary>
        /// A number or flag, converted to whatever numeric or bool field receives it.
        /// </summary>
        public static DefaultValue GetDefaultProperty(object entity, string propertyName)
        {
            return new DefaultValue(GetValue(entity, propertyName));
        }

        /// <summary>
        /// As GetDefaultProperty, the value taken when the record has none.
        /// </summary>
        public static DefaultValue GetDefaultProperty(object entity, string propertyName, object defaultValue)
        {
            return new DefaultValue(GetValue(entity, propertyName) ?? defaultValue);
        }

        /// <summary>
        /// A number or flag as the type the mapper names.
        /// </summary>
        public static T GetDefaultProperty<T>(object entity, string propertyName)
        {
            return new DefaultValue(GetValue(entity, propertyName)).To<T>();
        }

        public static double? GetDoubleProperty(object entity, string propertyName)
        {
            var value = GetValue(entity, propertyName);
            return value == null ? null : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An IPv4 address as its number (a.b.c.d = a*2^24 + b*2^16 + c*2^8 + d).
        /// </summary>
        public static long ConvertFromIpAddressToInteger(object entity, string propertyName)
        {
            var value = GetValue(entity, propertyName);
            if (value == null || !IPAddress.TryParse(value.ToString(), out var address))
                return 0;
            var bytes = address.MapToIPv4().GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }

        // The form some mapper pieces call, with the mapper's type first (as from an extension of it): the same readers.
        public static bool CheckFieldExists(Type mapper, object entity, string propertyName) => CheckFieldExists(entity, propertyName);

        public static string GetStringProperty(Type mapper, object entity, string propertyName) => GetStringProperty(entity, propertyName);

        public static string GetDateTimeProperty(Type mapper, object entity, string propertyName) => GetDateTimeProperty(entity, propertyName);

        public static T GetDefaultProperty<T>(Type mapper, object entity, string propertyName) => GetDefaultProperty<T>(entity, propertyName);

        public static double? GetDoubleProperty(Type mapper, object entity, string propertyName) => GetDoubleProperty(entity, propertyName);

        private static object GetValue(object entity, string propertyName)
        {
            var value = entity is SyncObject syncObject ? syncObject.GetValue(propertyName) : entity;
            return value == DBNull.Value ? null : value;
        }

        private static DateTime ToUtc(DateTime date) => date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date;

        /// <summary>
        /// A database value on its way into a message field of any numeric or bool type.
        /// </summary>
        public readonly struct DefaultValue
        {
            private readonly object _value;

            public DefaultValue(object value)
            {
                _value = value;
            }

            internal T To<T>() => _value == null ? default : (T)Convert.ChangeType(_value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);

            public static implicit operator bool(DefaultValue v) => v.To<bool>();
            public static implicit operator int(DefaultValue v) => v.To<int>();
            public static implicit operator long(DefaultValue v) => v.To<long>();
            public static implicit operator float(DefaultValue v) => v.To<float>();
            public static implicit operator double(DefaultValue v) => v.To<double>();
            public static implicit operator string(DefaultValue v) => v._value == null ? string.Empty : Convert.ToString(v._value, CultureInfo.InvariantCulture);
        }
    }

    public static class KeyMapper
    {
        /// <summary>
        /// The cloud key of an entity: its cloud id when it has one, else a name-based UUID of its id and entity name
        /// in the installation (as GrpcHeadersData builds the AdGroup key).
        /// </summary>
        public static string BuildKey(string id, string entityName, string installKey, string clientKey = null, string cloudId = null)
        {
            if (!string.IsNullOrEmpty(cloudId))
                return cloudId;
            return Uuid5.Create(Guid.Parse(installKey ?? clientKey), $"{id}-{entityName}").ToString();
        }
    }

    /// <summary>
    /// The entity names a mapper hands to KeyMapper.BuildKey by nameof (the members the mappers name).
    /// </summary>
    public enum KeyType
    {
        ExchangeGroup,
        ExchangeGroupMember
    }
}
