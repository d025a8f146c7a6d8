/*
 * Turns a DistinguishedUserType value into the XML text written by an XmlWriter. It maps the two
 * handled members to literal strings and rejects any other value with ArgumentOutOfRangeException.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes DistinguishedUserType values as XML text.
	/// </summary>
	internal class DistinguishedUserTypeWriter
	{
		public DistinguishedUserTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, DistinguishedUserType value)
		{
			DistinguishedUserType kind = value;
			switch (kind)
			{
			case DistinguishedUserType.Default:
				writer.WriteValue("Default");
				break;
			case DistinguishedUserType.Anonymous:
				writer.WriteValue("Anonymous");
				break;
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
