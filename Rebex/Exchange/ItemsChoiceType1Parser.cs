using System;

namespace Rebex.Exchange
{
    internal class ItemsChoiceType1Parser
    {
        public ItemsChoiceType1Parser()
        {
        }

        /// <summary>
        /// Accepts "Create", "Delete" or "Update". "ReadFlagChange" is not part of this type and
        /// throws.
        /// </summary>
        public static ItemsChoiceType1 Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                switch (text)
                {
                    case "Create":
                        return ItemsChoiceType1.Create;
                    case "Delete":
                        return ItemsChoiceType1.Delete;
                    case "Update":
                        return ItemsChoiceType1.Update;
                }
            }
            // Reached for null or unknown names.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemsChoiceType1'.", value));
        }
    }
}
