using System;

namespace Rebex.Exchange
{
    internal class IdFormatTypeParser
    {
        public IdFormatTypeParser()
        {
        }

        /// <summary>
        /// Maps an ID format name. "EwsId" and "EwsLegacyId" are separate members, and each is
        /// compared exactly.
        /// </summary>
        public static IdFormatType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "EwsLegacyId")
                {
                    return IdFormatType.EwsLegacyId;
                }
                if (text == "EwsId")
                {
                    return IdFormatType.EwsId;
                }
                if (text == "EntryId")
                {
                    return IdFormatType.EntryId;
                }
                if (text == "HexEntryId")
                {
                    return IdFormatType.HexEntryId;
                }
                if (text == "StoreId")
                {
                    return IdFormatType.StoreId;
                }
                if (text == "OwaId")
                {
                    return IdFormatType.OwaId;
                }
            }
            // Reached for null or an unlisted format name.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'IdFormatType'.", value));
        }
    }
}
