using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class UserConfigurationDictionaryObjectTypesTypeParser
    {
        public UserConfigurationDictionaryObjectTypesTypeParser()
        {
        }

        /// <summary>
        /// Maps a user configuration dictionary value type name to its enum. Case-sensitive; null
        /// or unknown text throws.
        /// </summary>
        public static UserConfigurationDictionaryObjectTypesType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is created on first use and reused by later calls.
                if (StringSwitchTables.UserConfigurationDictionaryObjectTypesTypeValues == null)
                {
                    // The capacity of 10 equals the entry count, and each number must match a case
                    // label below.
                    StringSwitchTables.UserConfigurationDictionaryObjectTypesTypeValues = new Dictionary<string, int>(10)
                    {
                        {
                            "DateTime",
                            0
                        },
                        {
                            "Boolean",
                            1
                        },
                        {
                            "Byte",
                            2
                        },
                        {
                            "String",
                            3
                        },
                        {
                            "Integer32",
                            4
                        },
                        {
                            "UnsignedInteger32",
                            5
                        },
                        {
                            "Integer64",
                            6
                        },
                        {
                            "UnsignedInteger64",
                            7
                        },
                        {
                            "StringArray",
                            8
                        },
                        {
                            "ByteArray",
                            9
                        }
                    };
                }
                // For example, "Integer64" gives index 6, which returns Integer64. Names not in
                // the table throw.
                if (StringSwitchTables.UserConfigurationDictionaryObjectTypesTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return UserConfigurationDictionaryObjectTypesType.DateTime;
                        case 1:
                            return UserConfigurationDictionaryObjectTypesType.Boolean;
                        case 2:
                            return UserConfigurationDictionaryObjectTypesType.Byte;
                        case 3:
                            return UserConfigurationDictionaryObjectTypesType.String;
                        case 4:
                            return UserConfigurationDictionaryObjectTypesType.Integer32;
                        case 5:
                            return UserConfigurationDictionaryObjectTypesType.UnsignedInteger32;
                        case 6:
                            return UserConfigurationDictionaryObjectTypesType.Integer64;
                        case 7:
                            return UserConfigurationDictionaryObjectTypesType.UnsignedInteger64;
                        case 8:
                            return UserConfigurationDictionaryObjectTypesType.StringArray;
                        case 9:
                            return UserConfigurationDictionaryObjectTypesType.ByteArray;
                    }
                }
            }
            // A null value is shown as '' in the message.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'UserConfigurationDictionaryObjectTypesType'.", value));
        }
    }
}
