/*
 * Converts a property set name token into the DistinguishedPropertySetType member with the same
 * spelling, through a static and stateless Parse.
 */
namespace Rebex.Exchange;

using System;

internal class DistinguishedPropertySetTypeParser
{
    public static DistinguishedPropertySetType Parse(string value)
    {
        // Comparison is exact and case-sensitive, so "meeting" or "Meeting " is rejected even
        // though "Meeting" succeeds.
        switch (value)
        {
            case "Meeting":
                return DistinguishedPropertySetType.Meeting;
            case "Appointment":
                return DistinguishedPropertySetType.Appointment;
            case "Common":
                return DistinguishedPropertySetType.Common;
            case "PublicStrings":
                return DistinguishedPropertySetType.PublicStrings;
            case "Address":
                return DistinguishedPropertySetType.Address;
            case "InternetHeaders":
                return DistinguishedPropertySetType.InternetHeaders;
            case "CalendarAssistant":
                return DistinguishedPropertySetType.CalendarAssistant;
            case "UnifiedMessaging":
                return DistinguishedPropertySetType.UnifiedMessaging;
            case "Task":
                return DistinguishedPropertySetType.Task;
            case "Sharing":
                return DistinguishedPropertySetType.Sharing;
            default:
                // An unrecognized or null token throws InvalidOperationException instead of
                // returning a fallback member, so callers must catch it if the input can vary.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DistinguishedPropertySetType'.", value));
        }
    }
}
