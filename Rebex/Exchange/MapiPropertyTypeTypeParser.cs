/*
 * Turns a property data type token into the MapiPropertyTypeType member with the identical
 * spelling. Most scalar type names come paired with an "Array" form. The static, stateless Parse
 * accepts exactly the listed spellings and throws for every other value.
 */
namespace Rebex.Exchange;

using System;

internal class MapiPropertyTypeTypeParser
{
    public static MapiPropertyTypeType Parse(string value)
    {
        // Matching is ordinal and covers the whole string, so "string" or "String[]" is not
        // accepted in place of "String".
        switch (value)
        {
            case "ApplicationTime":
                return MapiPropertyTypeType.ApplicationTime;
            case "ApplicationTimeArray":
                return MapiPropertyTypeType.ApplicationTimeArray;
            case "Binary":
                return MapiPropertyTypeType.Binary;
            case "BinaryArray":
                return MapiPropertyTypeType.BinaryArray;
            // Boolean has no array counterpart among the labels, so "BooleanArray" falls to the
            // default branch and throws.
            case "Boolean":
                return MapiPropertyTypeType.Boolean;
            case "CLSID":
                return MapiPropertyTypeType.CLSID;
            case "CLSIDArray":
                return MapiPropertyTypeType.CLSIDArray;
            case "Currency":
                return MapiPropertyTypeType.Currency;
            case "CurrencyArray":
                return MapiPropertyTypeType.CurrencyArray;
            case "Double":
                return MapiPropertyTypeType.Double;
            case "DoubleArray":
                return MapiPropertyTypeType.DoubleArray;
            // Error, like Boolean and Null, is scalar only here, because "ErrorArray" is not
            // listed.
            case "Error":
                return MapiPropertyTypeType.Error;
            case "Float":
                return MapiPropertyTypeType.Float;
            case "FloatArray":
                return MapiPropertyTypeType.FloatArray;
            case "Integer":
                return MapiPropertyTypeType.Integer;
            case "IntegerArray":
                return MapiPropertyTypeType.IntegerArray;
            case "Long":
                return MapiPropertyTypeType.Long;
            case "LongArray":
                return MapiPropertyTypeType.LongArray;
            // "Null" is a real token that yields the Null member, which is distinct from a null
            // string argument; a null argument throws.
            case "Null":
                return MapiPropertyTypeType.Null;
            case "Object":
                return MapiPropertyTypeType.Object;
            case "ObjectArray":
                return MapiPropertyTypeType.ObjectArray;
            case "Short":
                return MapiPropertyTypeType.Short;
            case "ShortArray":
                return MapiPropertyTypeType.ShortArray;
            case "SystemTime":
                return MapiPropertyTypeType.SystemTime;
            case "SystemTimeArray":
                return MapiPropertyTypeType.SystemTimeArray;
            case "String":
                return MapiPropertyTypeType.String;
            case "StringArray":
                return MapiPropertyTypeType.StringArray;
            default:
                // The message embeds the rejected text, so "IntArray" produces an error that names
                // 'IntArray' and MapiPropertyTypeType.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MapiPropertyTypeType'.", value));
        }
    }
}
