/*
 * Writes the single handled ProtectionRuleActionKindType member, RightsProtectMessage, as XML
 * text; any other value throws ArgumentOutOfRangeException before anything is written.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes ProtectionRuleActionKindType values as XML text.
	/// </summary>
	internal class ProtectionRuleActionKindTypeWriter
	{
		public ProtectionRuleActionKindTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ProtectionRuleActionKindType value)
		{
			ProtectionRuleActionKindType kind = value;
			switch (kind)
			{
			case ProtectionRuleActionKindType.RightsProtectMessage:
				writer.WriteValue("RightsProtectMessage");
				break;
			// Every value other than RightsProtectMessage lands here.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
