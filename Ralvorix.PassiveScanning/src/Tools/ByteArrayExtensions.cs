using System.Net;
using System.Text;

namespace Ralvorix.PassiveScanning.Tools;

public static class ByteArrayExtensions
{
    /// <summary>
    /// Renders captured bytes as text in the given form: hex digits, one character per byte, UTF-8
    /// text, or an IP address.
    /// </summary>
    public static string ToString(this byte[] bytes, StringType type)
    {
        return type switch
        {
            StringType.Hex => Convert.ToHexString(bytes),
            StringType.Characters => Encoding.Latin1.GetString(bytes),
            StringType.Text => Encoding.UTF8.GetString(bytes),
            StringType.IP => new IPAddress(bytes).ToString(),
            _ => throw new ArgumentOutOfRangeException(nameof(type))
        };
    }
}
