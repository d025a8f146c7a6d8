/*
 * Converts a response status token (Success, Warning or Error) into ResponseClassType, and throws
 * InvalidOperationException for any other text, including null or a different letter case.
 */
namespace Rebex.Exchange;

using System;

internal class ResponseClassTypeParser
{
    public static ResponseClassType Parse(string value)
    {
        switch (value)
        {
            case "Success":
                return ResponseClassType.Success;
            case "Warning":
                return ResponseClassType.Warning;
            case "Error":
                return ResponseClassType.Error;
            default:
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ResponseClassType'.", value));
        }
    }
}
