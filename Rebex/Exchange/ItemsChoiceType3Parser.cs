using System;

namespace Rebex.Exchange
{
    internal class ItemsChoiceType3Parser
    {
        public ItemsChoiceType3Parser()
        {
        }

        /// <summary>
        /// Maps a choice element name to ItemsChoiceType3. The comparisons are ordinal and
        /// case-sensitive, and null throws.
        /// </summary>
        public static ItemsChoiceType3 Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // Checking this one name before the switch gives the same result as listing it as
                // a case.
                if (text == "AllInternal")
                {
                    return ItemsChoiceType3.AllInternal;
                }
                switch (text)
                {
                    case "And":
                        return ItemsChoiceType3.And;
                    case "RecipientIs":
                        return ItemsChoiceType3.RecipientIs;
                    case "SenderDepartments":
                        return ItemsChoiceType3.SenderDepartments;
                    case "True":
                        return ItemsChoiceType3.True;
                }
            }
            // Reached for null, empty or unlisted names.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemsChoiceType3'.", value));
        }
    }
}
