using System;

namespace Rebex.Exchange
{
    internal class InvalidRecipientResponseCodeTypeParser
    {
        public InvalidRecipientResponseCodeTypeParser()
        {
        }

        /// <summary>
        /// Maps an invalid recipient response code. The five accepted names are compared exactly,
        /// in order, and the first match returns.
        /// </summary>
        public static InvalidRecipientResponseCodeType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The order of these checks does not change the result, because the names are
                // distinct.
                if (text == "OtherError")
                {
                    return InvalidRecipientResponseCodeType.OtherError;
                }
                if (text == "RecipientOrganizationNotFederated")
                {
                    return InvalidRecipientResponseCodeType.RecipientOrganizationNotFederated;
                }
                if (text == "CannotObtainTokenFromSTS")
                {
                    return InvalidRecipientResponseCodeType.CannotObtainTokenFromSTS;
                }
                if (text == "SystemPolicyBlocksSharingWithThisRecipient")
                {
                    return InvalidRecipientResponseCodeType.SystemPolicyBlocksSharingWithThisRecipient;
                }
                if (text == "RecipientOrganizationFederatedWithUnknownTokenIssuer")
                {
                    return InvalidRecipientResponseCodeType.RecipientOrganizationFederatedWithUnknownTokenIssuer;
                }
            }
            // Reached for null or for any name other than the five listed.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'InvalidRecipientResponseCodeType'.", value));
        }
    }
}
