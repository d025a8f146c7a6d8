using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace PrineMex.Utilities.Xml
{
    public static class XmlUtils
    {
        /// <summary>
        /// A new T whose settable simple properties (text, numbers, dates, booleans, enums, Guids and their
        /// nullable forms) take the text of the node's attribute or child element of the same name;
        /// names are compared ignoring case and underscores ("start_date" fills StartDate). Values that
        /// are missing, empty or don't convert leave the property as the constructor set it.
        /// </summary>
        public static T ExtractXmlToObject<T>(this XmlNode node) where T : new()
        {
            var result = new T();
            if (node == null)
                return result;

            var values = new Dictionary<string, string>();
            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                    values.TryAdd(Normalize(attribute.Name), attribute.Value);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && (!child.HasChildNodes || child.ChildNodes.Count == 1 && child.FirstChild.NodeType == XmlNodeType.Text))
                    values.TryAdd(Normalize(child.Name), child.InnerText);
            }

            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !values.TryGetValue(Normalize(property.Name), out var text) || string.IsNullOrWhiteSpace(text))
                    continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type != typeof(string) && !type.IsPrimitive && !type.IsEnum && type != typeof(decimal) && type != typeof(DateTime) && type != typeof(Guid))
                    continue;
                try
                {
                    object value = type == typeof(bool) && int.TryParse(text, out var number) ? number != 0
                        : TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text.Trim());
                    property.SetValue(result, value);
                }
                catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex is OverflowException)
                {
                    // A value of the wrong form keeps the default.
                }
            }

            return result;
        }

        private static string Normalize(string name) => name.Replace("_", string.Empty).ToLowerInvariant();
    }
}
