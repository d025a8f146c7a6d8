using System;

namespace Rebex.Exchange
{
    internal class ItemChoiceTypeParser
    {
        public ItemChoiceTypeParser()
        {
        }

        /// <summary>
        /// Maps the same five names as the ItemsChoiceType3 converter, but into ItemChoiceType.
        /// Case-sensitive; null throws.
        /// </summary>
        public static ItemChoiceType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // Equivalent to a case in the switch that follows.
                if (text == "AllInternal")
                {
                    return ItemChoiceType.AllInternal;
                }
                switch (text)
                {
                    case "And":
                        return ItemChoiceType.And;
                    case "RecipientIs":
                        return ItemChoiceType.RecipientIs;
                    case "SenderDepartments":
                        return ItemChoiceType.SenderDepartments;
                    case "True":
                        return ItemChoiceType.True;
                }
            }
            // Reached for null or unknown text.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemChoiceType'.", value));
        }
    }
}
