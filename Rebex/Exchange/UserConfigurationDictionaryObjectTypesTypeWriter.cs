/*
 * Writes a UserConfigurationDictionaryObjectTypesType value as XML text. Each of ten handled
 * members maps to a literal equal to its name, and any other value throws
 * ArgumentOutOfRangeException before the writer receives text.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes UserConfigurationDictionaryObjectTypesType values as XML text.
	/// </summary>
	internal class UserConfigurationDictionaryObjectTypesTypeWriter
	{
		public UserConfigurationDictionaryObjectTypesTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, UserConfigurationDictionaryObjectTypesType value)
		{
			UserConfigurationDictionaryObjectTypesType kind = value;
			switch (kind)
			{
			// These cases write names of kinds of data, not data. DateTime here is the literal
			// text DateTime, not a formatted date, because the string overload of WriteValue is
			// used.
			case UserConfigurationDictionaryObjectTypesType.DateTime:
				writer.WriteValue("DateTime");
				break;
			case UserConfigurationDictionaryObjectTypesType.Boolean:
				writer.WriteValue("Boolean");
				break;
			case UserConfigurationDictionaryObjectTypesType.Byte:
				writer.WriteValue("Byte");
				break;
			case UserConfigurationDictionaryObjectTypesType.String:
				writer.WriteValue("String");
				break;
			case UserConfigurationDictionaryObjectTypesType.Integer32:
				writer.WriteValue("Integer32");
				break;
			case UserConfigurationDictionaryObjectTypesType.UnsignedInteger32:
				writer.WriteValue("UnsignedInteger32");
				break;
			case UserConfigurationDictionaryObjectTypesType.Integer64:
				writer.WriteValue("Integer64");
				break;
			case UserConfigurationDictionaryObjectTypesType.UnsignedInteger64:
				writer.WriteValue("UnsignedInteger64");
				break;
			// The array kinds are separate members with their own literals, StringArray and
			// ByteArray, distinct from String and Byte.
			case UserConfigurationDictionaryObjectTypesType.StringArray:
				writer.WriteValue("StringArray");
				break;
			case UserConfigurationDictionaryObjectTypesType.ByteArray:
				writer.WriteValue("ByteArray");
				break;
			// Reached for any value outside the ten cases; an undefined one appears in the message
			// as a number.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
