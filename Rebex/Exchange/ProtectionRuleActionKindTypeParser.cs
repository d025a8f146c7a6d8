using System;

namespace Rebex.Exchange
{
    internal class ProtectionRuleActionKindTypeParser
    {
        public ProtectionRuleActionKindTypeParser()
        {
        }

        /// <summary>
        /// Only the exact text "RightsProtectMessage" is accepted. Anything else, including null,
        /// throws.
        /// </summary>
        public static ProtectionRuleActionKindType Parse(string value)
        {
            string text;
            if ((text = value) != null && text == "RightsProtectMessage")
            {
                return ProtectionRuleActionKindType.RightsProtectMessage;
            }
            // The message names the expected enum type.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ProtectionRuleActionKindType'.", value));
        }
    }
}
