/*
 * Maps a retention action token to the RetentionActionType member with the same spelling, through
 * a static and stateless Parse.
 */
namespace Rebex.Exchange;

using System;

internal class RetentionActionTypeParser
{
    public static RetentionActionType Parse(string value)
    {
        switch (value)
        {
            // "None" is an accepted token that returns the None member, and it is not the fallback
            // for unknown text.
            case "None":
                return RetentionActionType.None;
            case "MoveToDeletedItems":
                return RetentionActionType.MoveToDeletedItems;
            case "MoveToFolder":
                return RetentionActionType.MoveToFolder;
            case "DeleteAndAllowRecovery":
                return RetentionActionType.DeleteAndAllowRecovery;
            case "PermanentlyDelete":
                return RetentionActionType.PermanentlyDelete;
            case "MarkAsPastRetentionLimit":
                return RetentionActionType.MarkAsPastRetentionLimit;
            case "MoveToArchive":
                return RetentionActionType.MoveToArchive;
            default:
                // Unlisted text, null, or a different letter case such as "permanentlydelete"
                // throws here.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'RetentionActionType'.", value));
        }
    }
}
