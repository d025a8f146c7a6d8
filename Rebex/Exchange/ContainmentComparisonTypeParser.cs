using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class ContainmentComparisonTypeParser
    {
        public ContainmentComparisonTypeParser()
        {
        }

        /// <summary>
        /// Maps a containment comparison. Combined flags such as "LooseAndIgnoreCase" are separate
        /// names that must match exactly; they are not parsed into parts.
        /// </summary>
        public static ContainmentComparisonType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is built on the first call and reused afterwards.
                if (StringSwitchTables.ContainmentComparisonTypeValues == null)
                {
                    // The capacity of 8 equals the entry count, and each number must equal a case
                    // label below.
                    StringSwitchTables.ContainmentComparisonTypeValues = new Dictionary<string, int>(8)
                    {
                        {
                            "Exact",
                            0
                        },
                        {
                            "IgnoreCase",
                            1
                        },
                        {
                            "IgnoreNonSpacingCharacters",
                            2
                        },
                        {
                            "Loose",
                            3
                        },
                        {
                            "IgnoreCaseAndNonSpacingCharacters",
                            4
                        },
                        {
                            "LooseAndIgnoreCase",
                            5
                        },
                        {
                            "LooseAndIgnoreNonSpace",
                            6
                        },
                        {
                            "LooseAndIgnoreCaseAndIgnoreNonSpace",
                            7
                        }
                    };
                }
                // For example, "LooseAndIgnoreNonSpace" gives index 6, which returns
                // LooseAndIgnoreNonSpace. Unlisted names throw.
                if (StringSwitchTables.ContainmentComparisonTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return ContainmentComparisonType.Exact;
                        case 1:
                            return ContainmentComparisonType.IgnoreCase;
                        case 2:
                            return ContainmentComparisonType.IgnoreNonSpacingCharacters;
                        case 3:
                            return ContainmentComparisonType.Loose;
                        case 4:
                            return ContainmentComparisonType.IgnoreCaseAndNonSpacingCharacters;
                        case 5:
                            return ContainmentComparisonType.LooseAndIgnoreCase;
                        case 6:
                            return ContainmentComparisonType.LooseAndIgnoreNonSpace;
                        case 7:
                            return ContainmentComparisonType.LooseAndIgnoreCaseAndIgnoreNonSpace;
                    }
                }
            }
            // A null value is shown as ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ContainmentComparisonType'.", value));
        }
    }
}
