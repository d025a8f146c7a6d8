/*
 * Translates a folder kind token into the ElcFolderType member with the same name. The static
 * Parse keeps no state, and a call either returns a member or throws.
 */
namespace Rebex.Exchange;

using System;

internal class ElcFolderTypeParser
{
    public static ElcFolderType Parse(string value)
    {
        // Each label must match the whole input exactly, including letter case, so "inbox" goes to
        // the default branch.
        switch (value)
        {
            case "Calendar":
                return ElcFolderType.Calendar;
            case "Contacts":
                return ElcFolderType.Contacts;
            case "DeletedItems":
                return ElcFolderType.DeletedItems;
            case "Drafts":
                return ElcFolderType.Drafts;
            case "Inbox":
                return ElcFolderType.Inbox;
            case "JunkEmail":
                return ElcFolderType.JunkEmail;
            case "Journal":
                return ElcFolderType.Journal;
            case "Notes":
                return ElcFolderType.Notes;
            case "Outbox":
                return ElcFolderType.Outbox;
            case "SentItems":
                return ElcFolderType.SentItems;
            case "Tasks":
                return ElcFolderType.Tasks;
            // "All" is treated as an ordinary token here: it returns its own member and is not
            // expanded into the other folder kinds.
            case "All":
                return ElcFolderType.All;
            case "ManagedCustomFolder":
                return ElcFolderType.ManagedCustomFolder;
            case "RssSubscriptions":
                return ElcFolderType.RssSubscriptions;
            case "SyncIssues":
                return ElcFolderType.SyncIssues;
            case "ConversationHistory":
                return ElcFolderType.ConversationHistory;
            case "Personal":
                return ElcFolderType.Personal;
            case "RecoverableItems":
                return ElcFolderType.RecoverableItems;
            case "NonIpmRoot":
                return ElcFolderType.NonIpmRoot;
            default:
                // Tokens outside the listed set, and null, end here with an
                // InvalidOperationException that names the rejected value and the target type.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ElcFolderType'.", value));
        }
    }
}
