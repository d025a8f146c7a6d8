using System;
using System.Text;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security
{
	/// <summary>
	/// Converts distinguished name from binary encoded form to the well-known human readable string representation.
	/// </summary>
	internal class DistinguishedNameFormatter
	{
		private const string OidPrefix = "OID.";

		private const string EqualsSign = "=";

		private const string RdnSeparator = ", ";

		private const string AttributeSeparator = " + ";

		public DistinguishedNameFormatter()
		{
		}

		public static string ConvertToRdnString(byte[] name)
		{
			if (name == null || name.Length == 0)
			{
				return string.Empty;
			}
			RdnSequence names = new RdnSequence();
			BerDecoder.Decode(names, name);
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = true;
			// RDNs are written in reverse of the decoded order. If the decoded order is C, O, CN,
			// the result is "CN=..., O=..., C=...".
			for (int i = names.Count - 1; i >= 0; i--)
			{
				if (flag)
				{
					flag = false;
				}
				else
				{
					stringBuilder.Append(DistinguishedNameFormatter.RdnSeparator);
				}
				stringBuilder.Append(DistinguishedNameFormatter.FormatRdn(names[i]));
			}
			return stringBuilder.ToString();
		}

		private static string FormatRdn(RelativeDistinguishedName rdn)
		{
			// An RDN with no attributes is rejected with InvalidDistinguishedNameException instead of producing an empty
			// component.
			if (rdn.Count == 0)
			{
				throw new InvalidDistinguishedNameException("Distinguished name in binary format is not correct. Missing 'Attribute Type and Value' part in Relative Distinguished Name.");
			}
			// Several attributes in one RDN are joined with " + ".
			string str = DistinguishedNameFormatter.AttributeSeparator;
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = true;
			int item = 0;
			while (item < rdn.Count)
			{
				if (flag)
				{
					flag = false;
				}
				else
				{
					stringBuilder.Append(str);
				}
				stringBuilder.Append(DistinguishedNameFormatter.FormatAttribute(rdn[item]));
				item++;
			}
			return stringBuilder.ToString();
		}

		private static string FormatAttribute(AttributeTypeAndValue attribute)
		{
			StringBuilder stringBuilder = new StringBuilder();
			AttributeTypeName oidInfo = AttributeTypeName.FromOid(attribute.Type.Value);
			stringBuilder.Append(oidInfo.FriendlyName);
			stringBuilder.Append("=");
			// A friendly name containing "OID." is always written as '#' followed by hex, without
			// trying to decode the value.
			if (oidInfo.FriendlyName.IndexOf(DistinguishedNameFormatter.OidPrefix, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				DistinguishedNameFormatter.AppendHex(attribute, stringBuilder);
			}
			else
			{
				StringIO decoded = StringIO.Decode(attribute.Value);
				string text = decoded.Value;
				// A value that cannot be decoded as text also falls back to hex.
				if (text == null)
				{
					DistinguishedNameFormatter.AppendHex(attribute, stringBuilder);
				}
				else
				{
					stringBuilder.Append(DistinguishedNameFormatter.QuoteValue(text));
				}
			}
			return stringBuilder.ToString();
		}

		private static void AppendHex(AttributeTypeAndValue attribute, StringBuilder builder)
		{
			builder.Append('#');
			// The bytes 0x0C 0x02 give "0C-02" from BitConverter, so the result is "#0C02".
			builder.Append(BitConverter.ToString(attribute.Value).Replace("-", ""));
		}

		private static string QuoteValue(string value)
		{
			bool flag = false;
			int num = 0;
			while (num < value.Length)
			{
				char chr = value[num];
				// Quotes are added only when the value contains a quote, comma or backslash. The
				// characters themselves are left unchanged.
				if (chr == '\"' || chr == ',' || chr == '\\')
				{
					flag = true;
				}
				num++;
			}
			if (flag)
			{
				return string.Concat("\"", value, "\"");
			}
			return value;
		}
	}
}
