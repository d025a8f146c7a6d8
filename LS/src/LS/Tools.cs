using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace LS
{
    public static class Tools
    {
        /// <summary>The text without the given ending (and the blanks around it), when it ends so.</summary>
        public static string TrimEndString(string text, string end)
        {
            string trimmed = text.TrimEnd();
            return trimmed.EndsWith(end) ? trimmed.Substring(0, trimmed.Length - end.Length).TrimEnd() : text;
        }

        /// <summary>The object as UTF-8 XML text (XmlSerializer).</summary>
        public static string XmlSerializer<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                    serializer.Serialize(writer, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T XmlDeserialize<T>(Stream stream)
        {
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
