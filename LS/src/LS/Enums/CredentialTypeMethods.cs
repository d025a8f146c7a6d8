/*
 * Gives CredentialType values their display text and icon file names, building some names from the
 * value's Description attribute.
 */
using System.ComponentModel;

namespace LS.Enums
{
    public static class CredentialTypeMethods
    {
        // The Description text (the name when there is none), for pages that import only LS.Enums.
        public static string GetDescription(this CredentialType value)
        {
            return LS.Extensions.EnumExtension.GetDescription(value);
        }

        public static string GetIcon(this CredentialType value)
        {
            switch (value)
            {
                case CredentialType.SNMP:
                case CredentialType.SNMPv3:
                    return "SNMP16.png";
                case CredentialType.AWS:
                    return "aws16.png";
                case CredentialType.Azure:
                    return "azure16.png";
                // For these three the icon name is the lowercased Description text plus 16.png;
                // with no Description attribute the switch breaks out and error.png is returned.
                case CredentialType.VCenter:
                case CredentialType.Citrix:
                case CredentialType.Docker:
                    var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                        .GetCustomAttributes(typeof(DescriptionAttribute), false);

                    if (attributes.Length > 0)
                        return attributes[0].Description.ToLower() + "16.png";
                    break;
                case CredentialType.Office365:
                    return "office365_16.png";
                case CredentialType.Intune:
                    return "intune16.png";
                // Other values use the Description text with its casing kept plus 16.png; a value
                // without a Description attribute also ends at error.png.
                default:
                    var attributes2 = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                        .GetCustomAttributes(typeof(DescriptionAttribute), false);

                    if (attributes2.Length > 0)
                        return attributes2[0].Description + "16.png";
                    break;
            }
            return "error.png";
        }
    }
}
