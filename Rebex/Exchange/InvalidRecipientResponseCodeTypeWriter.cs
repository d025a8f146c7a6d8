/*
 * Writes an InvalidRecipientResponseCodeType as XML text by switching over its five handled
 * members and passing XmlWriter.WriteValue the matching literal, which is identical to the member
 * name.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes InvalidRecipientResponseCodeType values as XML text.
	/// </summary>
	internal class InvalidRecipientResponseCodeTypeWriter
	{
		public InvalidRecipientResponseCodeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, InvalidRecipientResponseCodeType value)
		{
			InvalidRecipientResponseCodeType kind = value;
			switch (kind)
			{
			case InvalidRecipientResponseCodeType.OtherError:
				writer.WriteValue("OtherError");
				break;
			case InvalidRecipientResponseCodeType.RecipientOrganizationNotFederated:
				writer.WriteValue("RecipientOrganizationNotFederated");
				break;
			case InvalidRecipientResponseCodeType.CannotObtainTokenFromSTS:
				writer.WriteValue("CannotObtainTokenFromSTS");
				break;
			case InvalidRecipientResponseCodeType.SystemPolicyBlocksSharingWithThisRecipient:
				writer.WriteValue("SystemPolicyBlocksSharingWithThisRecipient");
				break;
			case InvalidRecipientResponseCodeType.RecipientOrganizationFederatedWithUnknownTokenIssuer:
				writer.WriteValue("RecipientOrganizationFederatedWithUnknownTokenIssuer");
				break;
			// Reached for any value with no case above; the message embeds the value, so an
			// undefined number cast to the enum shows up as that number, and nothing is written.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
