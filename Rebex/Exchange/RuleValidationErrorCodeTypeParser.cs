using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class RuleValidationErrorCodeTypeParser
    {
        public RuleValidationErrorCodeTypeParser()
        {
        }

        /// <summary>
        /// Converts a rule validation error code from its reply text to the enum member. Matching
        /// is exact and case-sensitive, so "invalidvalue" is rejected; null, empty or unknown text
        /// falls through to the exception.
        /// </summary>
        public static RuleValidationErrorCodeType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The lookup table is built on the first call and kept in a shared static field,
                // so later calls skip the build.
                if (StringSwitchTables.RuleValidationErrorCodeTypeValues == null)
                {
                    // The capacity of 24 equals the number of entries. Each number is the case
                    // label below that returns the matching member, so adding a name means adding
                    // both an entry and a case with the same number.
                    StringSwitchTables.RuleValidationErrorCodeTypeValues = new Dictionary<string, int>(24)
                    {
                        {
                            "ADOperationFailure",
                            0
                        },
                        {
                            "ConnectedAccountNotFound",
                            1
                        },
                        {
                            "CreateWithRuleId",
                            2
                        },
                        {
                            "EmptyValueFound",
                            3
                        },
                        {
                            "DuplicatedPriority",
                            4
                        },
                        {
                            "DuplicatedOperationOnTheSameRule",
                            5
                        },
                        {
                            "FolderDoesNotExist",
                            6
                        },
                        {
                            "InvalidAddress",
                            7
                        },
                        {
                            "InvalidDateRange",
                            8
                        },
                        {
                            "InvalidFolderId",
                            9
                        },
                        {
                            "InvalidSizeRange",
                            10
                        },
                        {
                            "InvalidValue",
                            11
                        },
                        {
                            "MessageClassificationNotFound",
                            12
                        },
                        {
                            "MissingAction",
                            13
                        },
                        {
                            "MissingParameter",
                            14
                        },
                        {
                            "MissingRangeValue",
                            15
                        },
                        {
                            "NotSettable",
                            16
                        },
                        {
                            "RecipientDoesNotExist",
                            17
                        },
                        {
                            "RuleNotFound",
                            18
                        },
                        {
                            "SizeLessThanZero",
                            19
                        },
                        {
                            "StringValueTooBig",
                            20
                        },
                        {
                            "UnsupportedAddress",
                            21
                        },
                        {
                            "UnexpectedError",
                            22
                        },
                        {
                            "UnsupportedRule",
                            23
                        }
                    };
                }
                // A name that is not in the table leaves the lookup and reaches the throw. For
                // example, "MissingAction" gives index 13, and case 13 returns MissingAction.
                if (StringSwitchTables.RuleValidationErrorCodeTypeValues.TryGetValue(text, out int index))
                {
                    // Every index stored in the table has a case here. An index without a case
                    // would also fall through to the exception.
                    switch (index)
                    {
                        case 0:
                            return RuleValidationErrorCodeType.ADOperationFailure;
                        case 1:
                            return RuleValidationErrorCodeType.ConnectedAccountNotFound;
                        case 2:
                            return RuleValidationErrorCodeType.CreateWithRuleId;
                        case 3:
                            return RuleValidationErrorCodeType.EmptyValueFound;
                        case 4:
                            return RuleValidationErrorCodeType.DuplicatedPriority;
                        case 5:
                            return RuleValidationErrorCodeType.DuplicatedOperationOnTheSameRule;
                        case 6:
                            return RuleValidationErrorCodeType.FolderDoesNotExist;
                        case 7:
                            return RuleValidationErrorCodeType.InvalidAddress;
                        case 8:
                            return RuleValidationErrorCodeType.InvalidDateRange;
                        case 9:
                            return RuleValidationErrorCodeType.InvalidFolderId;
                        case 10:
                            return RuleValidationErrorCodeType.InvalidSizeRange;
                        case 11:
                            return RuleValidationErrorCodeType.InvalidValue;
                        case 12:
                            return RuleValidationErrorCodeType.MessageClassificationNotFound;
                        case 13:
                            return RuleValidationErrorCodeType.MissingAction;
                        case 14:
                            return RuleValidationErrorCodeType.MissingParameter;
                        case 15:
                            return RuleValidationErrorCodeType.MissingRangeValue;
                        case 16:
                            return RuleValidationErrorCodeType.NotSettable;
                        case 17:
                            return RuleValidationErrorCodeType.RecipientDoesNotExist;
                        case 18:
                            return RuleValidationErrorCodeType.RuleNotFound;
                        case 19:
                            return RuleValidationErrorCodeType.SizeLessThanZero;
                        case 20:
                            return RuleValidationErrorCodeType.StringValueTooBig;
                        case 21:
                            return RuleValidationErrorCodeType.UnsupportedAddress;
                        case 22:
                            return RuleValidationErrorCodeType.UnexpectedError;
                        case 23:
                            return RuleValidationErrorCodeType.UnsupportedRule;
                    }
                }
            }
            // When value is null, string.Format renders it as empty text, so the message shows ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'RuleValidationErrorCodeType'.", value));
        }
    }
}
