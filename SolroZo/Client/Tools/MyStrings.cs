using System.IO;
using PrineMex.Utilities.Strings;
using Ralvorix.Echo.Shared.Tools;

namespace Ralvorix.Echo.Client.Tools
{
    /// <summary>
    /// The agent's string helpers (VB-style names); the shared ones are PrineMex.Utilities' MyStrings.
    /// </summary>
    public static class MyStrings
    {
        public static string XMLEncode(this string text) => PrineMex.Utilities.Strings.MyStrings.XmlEncode(text);

        public static string Trim(string text) => PrineMex.Utilities.Strings.MyStrings.Trim(text);

        public static string Trimm(this string text) => StringExtensions.Trimm(text);

        public static string Left(string text, int length) => PrineMex.Utilities.Strings.MyStrings.Left(text, length);

        public static string Right(string text, int length)
        {
            text = text ?? string.Empty;
            return text.Length <= length ? text : text.Substring(text.Length - length);
        }

        public static string VbCrLf() => "\r\n";

        /// <summary>
        /// Reads a GZip stream (what FileSystem.Zip writes) back to its UTF-8 text.
        /// </summary>
        public static string DecodeCompressedStream(Stream stream)
        {
            var compressed = new MemoryStream();
            stream.CopyTo(compressed);
            return System.Text.Encoding.UTF8.GetString(new FileSystem().UnZip(compressed.ToArray()));
        }
    }
}
