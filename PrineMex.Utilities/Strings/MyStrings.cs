using System.Runtime.InteropServices;
using System.Security;

namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// String helpers in the old VB style; null is read as an empty string.
    /// </summary>
    public static partial class MyStrings
    {
        public const string VbLf = "\n";

        /// <summary>
        /// The first length characters, or the whole text when it is shorter.
        /// </summary>
        public static string Left(this string text, int length)
        {
            text ??= string.Empty;
            return text.Length <= length ? text : text.Substring(0, length);
        }

        public static string Mid(this string text, int startIndex, int length)
        {
            return (text ?? string.Empty).Substring(startIndex, length);
        }

        public static string Mid(this string text, int startIndex)
        {
            return (text ?? string.Empty).Substring(startIndex);
        }

        public static string Trim(string text)
        {
            return (text ?? string.Empty).Trim();
        }

        public static string LCase(string text)
        {
            return (text ?? string.Empty).ToLower();
        }

        public static string Replace(string text, string search, string replaceBy)
        {
            return (text ?? string.Empty).Replace(search, replaceBy);
        }

        /// <summary>
        /// Escapes text for use in an XML attribute or element.
        /// </summary>
        public static string XmlEncode(string text)
        {
            return SecurityElement.Escape(text ?? string.Empty);
        }

        /// <summary>
        /// The first value that is neither null nor empty, else an empty string.
        /// </summary>
        public static string Coalesce(params string[] values)
        {
            return values.FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? string.Empty;
        }

        /// <summary>
        /// Cuts the value to maxSize characters; returns whether it was cut.
        /// </summary>
        public static bool Truncate(string value, int maxSize, out string truncated)
        {
            if (value != null && value.Length > maxSize)
            {
                truncated = value.Substring(0, maxSize);
                return true;
            }

            truncated = value;
            return false;
        }

        public static string SecureStringToString(this SecureString value)
        {
            if (value == null)
                return null;

            var pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        public static SecureString StringToSecureString(this string value)
        {
            if (value == null)
                return null;

            var result = new SecureString();
            foreach (var c in value)
                result.AppendChar(c);
            result.MakeReadOnly();
            return result;
        }

        public static bool IsNullOrEmpty(this SecureString value)
        {
            return value == null || value.Length == 0;
        }

        /// <summary>
        /// The text as a file name: each character a file name can't hold becomes "_" (the mailed reports are saved
        /// under their title).
        /// </summary>
        public static string FixFilename(string text)
        {
            if (text == null)
                return null;

            var invalid = System.IO.Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToHashSet();
            return new string(text.Select(c => invalid.Contains(c) ? '_' : c).ToArray()).Trim();
        }
    }
}
