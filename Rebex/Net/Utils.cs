global using Tools = Rebex.Net.Utils;
using System;
using System.Globalization;

namespace Rebex.Net
{
	internal static class Utils
	{
		/// <summary>
		/// An ArgumentOutOfRangeException naming the parameter and its value.
		/// </summary>
		public static ArgumentOutOfRangeException CreateOutOfRangeException(string paramName, object actualValue, string message)
		{
			return new ArgumentOutOfRangeException(paramName, actualValue, message);
		}

		/// <summary>
		/// Base64 alphabets: Url is RFC 4648 base64url without padding, StandardPadding the usual one.
		/// </summary>
		public enum Base64EncodingType
		{
			Url,
			StandardPadding,
		}

		public static string EncodeBase64String(byte[] data, Base64EncodingType type)
		{
			if (data == null)
				return null;
			string text = Convert.ToBase64String(data);
			return type == Base64EncodingType.Url ? text.TrimEnd('=').Replace('+', '-').Replace('/', '_') : text;
		}

		/// <summary>
		/// Decodes either alphabet, with or without padding; null for null.
		/// </summary>
		public static byte[] DecodeBase64FromString(string text, Base64EncodingType type)
		{
			if (text == null)
				return null;
			text = text.Replace('-', '+').Replace('_', '/');
			return Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '='));
		}

		public static bool TryParse<TEnum>(string value, bool ignoreCase, out TEnum result) where TEnum : struct
		{
			return Enum.TryParse(value, ignoreCase, out result);
		}
	}
}
