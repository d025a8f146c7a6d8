using System;

namespace Rebex.Exchange
{
    internal class ItemsChoiceType2Parser
    {
        public ItemsChoiceType2Parser()
        {
        }

        /// <summary>
        /// Maps a change element name to ItemsChoiceType2. This set includes "ReadFlagChange",
        /// which the ItemsChoiceType1 converter lacks.
        /// </summary>
        public static ItemsChoiceType2 Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                switch (text)
                {
                    case "Create":
                        return ItemsChoiceType2.Create;
                    case "Delete":
                        return ItemsChoiceType2.Delete;
                    case "ReadFlagChange":
                        return ItemsChoiceType2.ReadFlagChange;
                    case "Update":
                        return ItemsChoiceType2.Update;
                }
            }
            // Null or unknown names throw.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemsChoiceType2'.", value));
        }
    }
}
