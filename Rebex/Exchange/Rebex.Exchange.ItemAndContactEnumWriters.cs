/*
 * Converts values of many enum types into the exact text written as XML element or attribute
 * content, with one small static writer class per enum type. Each Write method takes an XmlWriter
 * that the caller has already positioned inside the target element or attribute. It matches the
 * value in a switch and emits one literal string through WriteValue, without writing any start or
 * end tags of its own. A value with no case throws ArgumentOutOfRangeException before the writer
 * is touched, so a failed call adds nothing to the output. The classes hold no state, so they can
 * be called in any order and from any number of places.
 */
namespace Rebex.Exchange
{
    using Rebex;

    /// <summary>
    /// Writes BodyTypeType as one of two case-sensitive strings. HTML is all capitals and Text is
    /// capitalised only at its start. Each literal is written verbatim, so any change to its
    /// letters or letter case changes the text that the consumer of this XML receives.
    /// </summary>
    internal class BodyTypeWriter
    {
        /// <summary>
        /// The result comes from a literal per case rather than from value.ToString(). Renaming an
        /// enum member therefore leaves the output unchanged, while a newly added member has no
        /// case and throws until one is added here. The writer is used only after a match, so a
        /// null writer paired with an unmatched value still produces ArgumentOutOfRangeException
        /// rather than a null dereference.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, BodyTypeType value)
        {
            switch (value)
            {
                case BodyTypeType.HTML:
                    writer.WriteValue("HTML");
                    break;
                case BodyTypeType.Text:
                    writer.WriteValue("Text");
                    break;
                default:
                    // Every value without a case ends here, whether it is a named member left out
                    // of the switch or an integer cast to the enum. string.Format renders a named
                    // member by its name. The parameter name passed is "value", which matches the
                    // method's argument, so the exception points at the right input.
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Covers eight mailbox kinds. Unknown has its own case and is written as the word Unknown
    /// rather than being treated as absent. A caller that wants no mailbox type in the XML must
    /// skip the call instead of passing Unknown.
    /// </summary>
    internal class MailboxTypeWriter
    {
        /// <summary>
        /// Each case writes its string once and then breaks, so exactly one WriteValue call happens
        /// per successful call. Writing twice at the same position would concatenate the two
        /// strings into one text value.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, MailboxTypeType value)
        {
            switch (value)
            {
                case MailboxTypeType.Unknown:
                    writer.WriteValue("Unknown");
                    break;
                case MailboxTypeType.OneOff:
                    writer.WriteValue("OneOff");
                    break;
                case MailboxTypeType.Mailbox:
                    writer.WriteValue("Mailbox");
                    break;
                case MailboxTypeType.PublicDL:
                    writer.WriteValue("PublicDL");
                    break;
                case MailboxTypeType.PrivateDL:
                    writer.WriteValue("PrivateDL");
                    break;
                case MailboxTypeType.Contact:
                    writer.WriteValue("Contact");
                    break;
                case MailboxTypeType.PublicFolder:
                    writer.WriteValue("PublicFolder");
                    break;
                case MailboxTypeType.GroupMailbox:
                    writer.WriteValue("GroupMailbox");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Handles the largest set in this namespace: 41 folder names, every one entirely lower case,
    /// unlike the Pascal-case strings of the other writers. Because the text goes out verbatim, the
    /// lower-case spelling is part of the written value and must be kept exactly when editing a
    /// case.
    /// </summary>
    internal class DistinguishedFolderIdNameWriter
    {
        /// <summary>
        /// The order of the 41 cases has no effect on which string is chosen, because each case
        /// label is a constant and only the matching one runs. The compiler rejects two labels with
        /// the same underlying value, so every listed member here is distinct at the numeric level
        /// as well.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, DistinguishedFolderIdNameType value)
        {
            switch (value)
            {
                case DistinguishedFolderIdNameType.calendar:
                    writer.WriteValue("calendar");
                    break;
                case DistinguishedFolderIdNameType.contacts:
                    writer.WriteValue("contacts");
                    break;
                case DistinguishedFolderIdNameType.deleteditems:
                    writer.WriteValue("deleteditems");
                    break;
                case DistinguishedFolderIdNameType.drafts:
                    writer.WriteValue("drafts");
                    break;
                case DistinguishedFolderIdNameType.inbox:
                    writer.WriteValue("inbox");
                    break;
                case DistinguishedFolderIdNameType.journal:
                    writer.WriteValue("journal");
                    break;
                case DistinguishedFolderIdNameType.notes:
                    writer.WriteValue("notes");
                    break;
                case DistinguishedFolderIdNameType.outbox:
                    writer.WriteValue("outbox");
                    break;
                case DistinguishedFolderIdNameType.sentitems:
                    writer.WriteValue("sentitems");
                    break;
                case DistinguishedFolderIdNameType.tasks:
                    writer.WriteValue("tasks");
                    break;
                case DistinguishedFolderIdNameType.msgfolderroot:
                    writer.WriteValue("msgfolderroot");
                    break;
                case DistinguishedFolderIdNameType.publicfoldersroot:
                    writer.WriteValue("publicfoldersroot");
                    break;
                case DistinguishedFolderIdNameType.root:
                    writer.WriteValue("root");
                    break;
                case DistinguishedFolderIdNameType.junkemail:
                    writer.WriteValue("junkemail");
                    break;
                case DistinguishedFolderIdNameType.searchfolders:
                    writer.WriteValue("searchfolders");
                    break;
                case DistinguishedFolderIdNameType.voicemail:
                    writer.WriteValue("voicemail");
                    break;
                case DistinguishedFolderIdNameType.recoverableitemsroot:
                    writer.WriteValue("recoverableitemsroot");
                    break;
                case DistinguishedFolderIdNameType.recoverableitemsdeletions:
                    writer.WriteValue("recoverableitemsdeletions");
                    break;
                case DistinguishedFolderIdNameType.recoverableitemsversions:
                    writer.WriteValue("recoverableitemsversions");
                    break;
                case DistinguishedFolderIdNameType.recoverableitemspurges:
                    writer.WriteValue("recoverableitemspurges");
                    break;
                // These archive cases parallel root, msgfolderroot, deleteditems and the
                // recoverable-items names above, with an archive prefix. Each is written as its
                // own complete literal rather than built from the base name, so a change to a base
                // string does not carry over to its archive counterpart.
                case DistinguishedFolderIdNameType.archiveroot:
                    writer.WriteValue("archiveroot");
                    break;
                case DistinguishedFolderIdNameType.archivemsgfolderroot:
                    writer.WriteValue("archivemsgfolderroot");
                    break;
                case DistinguishedFolderIdNameType.archivedeleteditems:
                    writer.WriteValue("archivedeleteditems");
                    break;
                case DistinguishedFolderIdNameType.archiverecoverableitemsroot:
                    writer.WriteValue("archiverecoverableitemsroot");
                    break;
                case DistinguishedFolderIdNameType.archiverecoverableitemsdeletions:
                    writer.WriteValue("archiverecoverableitemsdeletions");
                    break;
                case DistinguishedFolderIdNameType.archiverecoverableitemsversions:
                    writer.WriteValue("archiverecoverableitemsversions");
                    break;
                case DistinguishedFolderIdNameType.archiverecoverableitemspurges:
                    writer.WriteValue("archiverecoverableitemspurges");
                    break;
                // The cases from syncissues onwards sit under their own enum members, each with a
                // single fixed string. Adding another folder name means adding both an enum member
                // and a case here; otherwise the new member reaches the default branch and throws.
                case DistinguishedFolderIdNameType.syncissues:
                    writer.WriteValue("syncissues");
                    break;
                case DistinguishedFolderIdNameType.conflicts:
                    writer.WriteValue("conflicts");
                    break;
                case DistinguishedFolderIdNameType.localfailures:
                    writer.WriteValue("localfailures");
                    break;
                case DistinguishedFolderIdNameType.serverfailures:
                    writer.WriteValue("serverfailures");
                    break;
                case DistinguishedFolderIdNameType.recipientcache:
                    writer.WriteValue("recipientcache");
                    break;
                case DistinguishedFolderIdNameType.quickcontacts:
                    writer.WriteValue("quickcontacts");
                    break;
                case DistinguishedFolderIdNameType.conversationhistory:
                    writer.WriteValue("conversationhistory");
                    break;
                case DistinguishedFolderIdNameType.adminauditlogs:
                    writer.WriteValue("adminauditlogs");
                    break;
                case DistinguishedFolderIdNameType.todosearch:
                    writer.WriteValue("todosearch");
                    break;
                case DistinguishedFolderIdNameType.mycontacts:
                    writer.WriteValue("mycontacts");
                    break;
                case DistinguishedFolderIdNameType.directory:
                    writer.WriteValue("directory");
                    break;
                case DistinguishedFolderIdNameType.imcontactlist:
                    writer.WriteValue("imcontactlist");
                    break;
                case DistinguishedFolderIdNameType.peopleconnect:
                    writer.WriteValue("peopleconnect");
                    break;
                case DistinguishedFolderIdNameType.favorites:
                    writer.WriteValue("favorites");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of six location sources. None is a real case that emits the word None, so it
    /// produces content rather than an empty value or a skipped element.
    /// </summary>
    internal class LocationSourceWriter
    {
        /// <summary>
        /// A successful call always writes one of the six listed words and nothing else. For
        /// example, LocationSourceType.Device leads to the single call writer.WriteValue("Device").
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, LocationSourceType value)
        {
            switch (value)
            {
                case LocationSourceType.None:
                    writer.WriteValue("None");
                    break;
                case LocationSourceType.LocationServices:
                    writer.WriteValue("LocationServices");
                    break;
                case LocationSourceType.PhonebookServices:
                    writer.WriteValue("PhonebookServices");
                    break;
                case LocationSourceType.Device:
                    writer.WriteValue("Device");
                    break;
                case LocationSourceType.Contact:
                    writer.WriteValue("Contact");
                    break;
                case LocationSourceType.Resource:
                    writer.WriteValue("Resource");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Chooses between Everyone and SpecificUsers. For example,
    /// ClientExtensionProvidedToType.SpecificUsers takes the second case, writes SpecificUsers, and
    /// returns after that single WriteValue call.
    /// </summary>
    internal class ClientExtensionProvidedToWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ClientExtensionProvidedToType value)
        {
            switch (value)
            {
                case ClientExtensionProvidedToType.Everyone:
                    writer.WriteValue("Everyone");
                    break;
                case ClientExtensionProvidedToType.SpecificUsers:
                    writer.WriteValue("SpecificUsers");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Three cases. MarketPlace keeps a capital P in the middle of the word. Because the written
    /// text comes from the literal, the enum member could be spelled differently without changing
    /// the output, but changing the literal does change it.
    /// </summary>
    internal class ClientExtensionTypeWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ClientExtensionTypeType value)
        {
            switch (value)
            {
                case ClientExtensionTypeType.Default:
                    writer.WriteValue("Default");
                    break;
                case ClientExtensionTypeType.Private:
                    writer.WriteValue("Private");
                    break;
                case ClientExtensionTypeType.MarketPlace:
                    writer.WriteValue("MarketPlace");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// None and Default are separate cases with separate output, so a None value is never written
    /// as Default and Default is never written as None. Four values are accepted in all; any other
    /// value throws.
    /// </summary>
    internal class ClientExtensionScopeWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ClientExtensionScopeType value)
        {
            switch (value)
            {
                case ClientExtensionScopeType.None:
                    writer.WriteValue("None");
                    break;
                case ClientExtensionScopeType.User:
                    writer.WriteValue("User");
                    break;
                case ClientExtensionScopeType.Organization:
                    writer.WriteValue("Organization");
                    break;
                case ClientExtensionScopeType.Default:
                    writer.WriteValue("Default");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of three prompt choices: None, Send or VotingOption. As in every writer here, no
    /// start or end tags are written, so the caller must already be inside the element or attribute
    /// that receives the text.
    /// </summary>
    internal class SendPromptWriter
    {
        public static void Write(System.Xml.XmlWriter writer, SendPromptType value)
        {
            switch (value)
            {
                case SendPromptType.None:
                    writer.WriteValue("None");
                    break;
                case SendPromptType.Send:
                    writer.WriteValue("Send");
                    break;
                case SendPromptType.VotingOption:
                    writer.WriteValue("VotingOption");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of four sensitivity levels: Normal, Personal, Private and Confidential. Any value
    /// outside these four throws before anything is written, so the caller's output stays unchanged
    /// on failure.
    /// </summary>
    internal class SensitivityChoicesWriter
    {
        public static void Write(System.Xml.XmlWriter writer, SensitivityChoicesType value)
        {
            switch (value)
            {
                case SensitivityChoicesType.Normal:
                    writer.WriteValue("Normal");
                    break;
                case SensitivityChoicesType.Personal:
                    writer.WriteValue("Personal");
                    break;
                case SensitivityChoicesType.Private:
                    writer.WriteValue("Private");
                    break;
                case SensitivityChoicesType.Confidential:
                    writer.WriteValue("Confidential");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Accepts six free/busy states. NoData is written as the word NoData rather than as empty
    /// content. OOF is an all-capitals literal, so deriving these strings from Pascal-case names
    /// would give different text for that one case.
    /// </summary>
    internal class LegacyFreeBusyWriter
    {
        public static void Write(System.Xml.XmlWriter writer, LegacyFreeBusyType value)
        {
            switch (value)
            {
                case LegacyFreeBusyType.Free:
                    writer.WriteValue("Free");
                    break;
                case LegacyFreeBusyType.Tentative:
                    writer.WriteValue("Tentative");
                    break;
                case LegacyFreeBusyType.Busy:
                    writer.WriteValue("Busy");
                    break;
                case LegacyFreeBusyType.OOF:
                    writer.WriteValue("OOF");
                    break;
                case LegacyFreeBusyType.WorkingElsewhere:
                    writer.WriteValue("WorkingElsewhere");
                    break;
                case LegacyFreeBusyType.NoData:
                    writer.WriteValue("NoData");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of four calendar item kinds. The case labelled Exception writes the plain word
    /// Exception; it only names an enum member and has nothing to do with the exception thrown by
    /// the default branch.
    /// </summary>
    internal class CalendarItemTypeWriter
    {
        public static void Write(System.Xml.XmlWriter writer, CalendarItemTypeType value)
        {
            switch (value)
            {
                case CalendarItemTypeType.Single:
                    writer.WriteValue("Single");
                    break;
                case CalendarItemTypeType.Occurrence:
                    writer.WriteValue("Occurrence");
                    break;
                case CalendarItemTypeType.Exception:
                    writer.WriteValue("Exception");
                    break;
                case CalendarItemTypeType.RecurringMaster:
                    writer.WriteValue("RecurringMaster");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Covers six response states, including Unknown and NoResponseReceived, each of which is
    /// written as its own word. Only these six values produce output; everything else throws.
    /// </summary>
    internal class ResponseTypeWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ResponseTypeType value)
        {
            switch (value)
            {
                case ResponseTypeType.Unknown:
                    writer.WriteValue("Unknown");
                    break;
                case ResponseTypeType.Organizer:
                    writer.WriteValue("Organizer");
                    break;
                case ResponseTypeType.Tentative:
                    writer.WriteValue("Tentative");
                    break;
                case ResponseTypeType.Accept:
                    writer.WriteValue("Accept");
                    break;
                case ResponseTypeType.Decline:
                    writer.WriteValue("Decline");
                    break;
                case ResponseTypeType.NoResponseReceived:
                    writer.WriteValue("NoResponseReceived");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Twelve cases, one per month in calendar order. Only the member matters, not its underlying
    /// number: MonthNamesType.March always writes March, whatever integer backs it.
    /// </summary>
    internal class MonthNamesWriter
    {
        /// <summary>
        /// There is no arithmetic on month numbers here. Each month is a separate case, so a value
        /// outside the twelve listed members cannot wrap around or be clamped; it throws instead.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, MonthNamesType value)
        {
            switch (value)
            {
                case MonthNamesType.January:
                    writer.WriteValue("January");
                    break;
                case MonthNamesType.February:
                    writer.WriteValue("February");
                    break;
                case MonthNamesType.March:
                    writer.WriteValue("March");
                    break;
                case MonthNamesType.April:
                    writer.WriteValue("April");
                    break;
                case MonthNamesType.May:
                    writer.WriteValue("May");
                    break;
                case MonthNamesType.June:
                    writer.WriteValue("June");
                    break;
                case MonthNamesType.July:
                    writer.WriteValue("July");
                    break;
                case MonthNamesType.August:
                    writer.WriteValue("August");
                    break;
                case MonthNamesType.September:
                    writer.WriteValue("September");
                    break;
                case MonthNamesType.October:
                    writer.WriteValue("October");
                    break;
                case MonthNamesType.November:
                    writer.WriteValue("November");
                    break;
                case MonthNamesType.December:
                    writer.WriteValue("December");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Only First through Fourth and Last have cases. Any other value, including a named member
    /// missing from this list, goes to the default branch and throws rather than being written.
    /// </summary>
    internal class DayOfWeekIndexWriter
    {
        public static void Write(System.Xml.XmlWriter writer, DayOfWeekIndexType value)
        {
            switch (value)
            {
                case DayOfWeekIndexType.First:
                    writer.WriteValue("First");
                    break;
                case DayOfWeekIndexType.Second:
                    writer.WriteValue("Second");
                    break;
                case DayOfWeekIndexType.Third:
                    writer.WriteValue("Third");
                    break;
                case DayOfWeekIndexType.Fourth:
                    writer.WriteValue("Fourth");
                    break;
                case DayOfWeekIndexType.Last:
                    writer.WriteValue("Last");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Ten cases: the seven named days plus Day, Weekday and WeekendDay. Each of the last three
    /// writes its own single word and is not expanded into a list of days.
    /// </summary>
    internal class DayOfWeekWriter
    {
        /// <summary>
        /// Sunday is matched first, but case order has no effect on the result because only the
        /// label equal to value runs. For example, DayOfWeekType.Weekday writes Weekday, not the
        /// five names from Monday to Friday.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, DayOfWeekType value)
        {
            switch (value)
            {
                case DayOfWeekType.Sunday:
                    writer.WriteValue("Sunday");
                    break;
                case DayOfWeekType.Monday:
                    writer.WriteValue("Monday");
                    break;
                case DayOfWeekType.Tuesday:
                    writer.WriteValue("Tuesday");
                    break;
                case DayOfWeekType.Wednesday:
                    writer.WriteValue("Wednesday");
                    break;
                case DayOfWeekType.Thursday:
                    writer.WriteValue("Thursday");
                    break;
                case DayOfWeekType.Friday:
                    writer.WriteValue("Friday");
                    break;
                case DayOfWeekType.Saturday:
                    writer.WriteValue("Saturday");
                    break;
                case DayOfWeekType.Day:
                    writer.WriteValue("Day");
                    break;
                case DayOfWeekType.Weekday:
                    writer.WriteValue("Weekday");
                    break;
                case DayOfWeekType.WeekendDay:
                    writer.WriteValue("WeekendDay");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of two kinds, Period or Group. Only these two values are accepted; anything else
    /// throws.
    /// </summary>
    internal class TransitionTargetKindWriter
    {
        public static void Write(System.Xml.XmlWriter writer, TransitionTargetKindType value)
        {
            switch (value)
            {
                case TransitionTargetKindType.Period:
                    writer.WriteValue("Period");
                    break;
                case TransitionTargetKindType.Group:
                    writer.WriteValue("Group");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of two lobby settings: Disabled or EnabledForGatewayParticipants. Any other value
    /// throws ArgumentOutOfRangeException without writing.
    /// </summary>
    internal class LobbyBypassWriter
    {
        public static void Write(System.Xml.XmlWriter writer, LobbyBypassType value)
        {
            switch (value)
            {
                case LobbyBypassType.Disabled:
                    writer.WriteValue("Disabled");
                    break;
                case LobbyBypassType.EnabledForGatewayParticipants:
                    writer.WriteValue("EnabledForGatewayParticipants");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of four access levels, from Locked to Everyone. The strings Internal and Everyone
    /// also appear in PresentersWriter, but the two writers take different enum types, so a value
    /// of one type cannot be passed to the other.
    /// </summary>
    internal class OnlineMeetingAccessLevelWriter
    {
        public static void Write(System.Xml.XmlWriter writer, OnlineMeetingAccessLevelType value)
        {
            switch (value)
            {
                case OnlineMeetingAccessLevelType.Locked:
                    writer.WriteValue("Locked");
                    break;
                case OnlineMeetingAccessLevelType.Invited:
                    writer.WriteValue("Invited");
                    break;
                case OnlineMeetingAccessLevelType.Internal:
                    writer.WriteValue("Internal");
                    break;
                case OnlineMeetingAccessLevelType.Everyone:
                    writer.WriteValue("Everyone");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Three cases: Disabled, Internal and Everyone. Its Disabled string matches
    /// LobbyBypassWriter's, yet each writer switches only on its own enum type.
    /// </summary>
    internal class PresentersWriter
    {
        public static void Write(System.Xml.XmlWriter writer, PresentersType value)
        {
            switch (value)
            {
                case PresentersType.Disabled:
                    writer.WriteValue("Disabled");
                    break;
                case PresentersType.Internal:
                    writer.WriteValue("Internal");
                    break;
                case PresentersType.Everyone:
                    writer.WriteValue("Everyone");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Eighteen naming layouts. None and Empty are distinct members with distinct text: Empty
    /// writes the five-letter word Empty, not an empty string, so a successful call never leaves
    /// the content blank.
    /// </summary>
    internal class FileAsMappingWriter
    {
        /// <summary>
        /// The name of each layout is written as the result, with no names combined or formatted
        /// here. For example, FileAsMappingType.LastCommaFirstCompany writes that exact
        /// 21-character identifier, not an actual name.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, FileAsMappingType value)
        {
            switch (value)
            {
                case FileAsMappingType.None:
                    writer.WriteValue("None");
                    break;
                case FileAsMappingType.LastCommaFirst:
                    writer.WriteValue("LastCommaFirst");
                    break;
                case FileAsMappingType.FirstSpaceLast:
                    writer.WriteValue("FirstSpaceLast");
                    break;
                case FileAsMappingType.Company:
                    writer.WriteValue("Company");
                    break;
                case FileAsMappingType.LastCommaFirstCompany:
                    writer.WriteValue("LastCommaFirstCompany");
                    break;
                case FileAsMappingType.CompanyLastFirst:
                    writer.WriteValue("CompanyLastFirst");
                    break;
                case FileAsMappingType.LastFirst:
                    writer.WriteValue("LastFirst");
                    break;
                case FileAsMappingType.LastFirstCompany:
                    writer.WriteValue("LastFirstCompany");
                    break;
                case FileAsMappingType.CompanyLastCommaFirst:
                    writer.WriteValue("CompanyLastCommaFirst");
                    break;
                case FileAsMappingType.LastFirstSuffix:
                    writer.WriteValue("LastFirstSuffix");
                    break;
                case FileAsMappingType.LastSpaceFirstCompany:
                    writer.WriteValue("LastSpaceFirstCompany");
                    break;
                case FileAsMappingType.CompanyLastSpaceFirst:
                    writer.WriteValue("CompanyLastSpaceFirst");
                    break;
                case FileAsMappingType.LastSpaceFirst:
                    writer.WriteValue("LastSpaceFirst");
                    break;
                case FileAsMappingType.DisplayName:
                    writer.WriteValue("DisplayName");
                    break;
                case FileAsMappingType.FirstName:
                    writer.WriteValue("FirstName");
                    break;
                case FileAsMappingType.LastFirstMiddleSuffix:
                    writer.WriteValue("LastFirstMiddleSuffix");
                    break;
                case FileAsMappingType.LastName:
                    writer.WriteValue("LastName");
                    break;
                case FileAsMappingType.Empty:
                    writer.WriteValue("Empty");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Three numbered keys, EmailAddress1 to EmailAddress3. The digit is part of each literal and
    /// is not computed from the enum's numeric value.
    /// </summary>
    internal class EmailAddressKeyWriter
    {
        public static void Write(System.Xml.XmlWriter writer, EmailAddressKeyType value)
        {
            switch (value)
            {
                case EmailAddressKeyType.EmailAddress1:
                    writer.WriteValue("EmailAddress1");
                    break;
                case EmailAddressKeyType.EmailAddress2:
                    writer.WriteValue("EmailAddress2");
                    break;
                case EmailAddressKeyType.EmailAddress3:
                    writer.WriteValue("EmailAddress3");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Covers Business, Home and Other only. PhysicalAddressIndexWriter below also accepts None, so
    /// the two are not interchangeable even though three of their strings are the same.
    /// </summary>
    internal class PhysicalAddressKeyWriter
    {
        public static void Write(System.Xml.XmlWriter writer, PhysicalAddressKeyType value)
        {
            switch (value)
            {
                case PhysicalAddressKeyType.Business:
                    writer.WriteValue("Business");
                    break;
                case PhysicalAddressKeyType.Home:
                    writer.WriteValue("Home");
                    break;
                case PhysicalAddressKeyType.Other:
                    writer.WriteValue("Other");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Nineteen phone kinds. The numbered variants BusinessPhone2 and HomePhone2 are separate cases
    /// next to their unnumbered forms. Isdn and TtyTddPhone keep their mixed-case spellings exactly
    /// as written.
    /// </summary>
    internal class PhoneNumberKeyWriter
    {
        /// <summary>
        /// Each successful call writes exactly one of the 19 strings. For example,
        /// PhoneNumberKeyType.CarPhone leads to writer.WriteValue("CarPhone") and nothing else.
        /// </summary>
        public static void Write(System.Xml.XmlWriter writer, PhoneNumberKeyType value)
        {
            switch (value)
            {
                case PhoneNumberKeyType.AssistantPhone:
                    writer.WriteValue("AssistantPhone");
                    break;
                case PhoneNumberKeyType.BusinessFax:
                    writer.WriteValue("BusinessFax");
                    break;
                case PhoneNumberKeyType.BusinessPhone:
                    writer.WriteValue("BusinessPhone");
                    break;
                case PhoneNumberKeyType.BusinessPhone2:
                    writer.WriteValue("BusinessPhone2");
                    break;
                case PhoneNumberKeyType.Callback:
                    writer.WriteValue("Callback");
                    break;
                case PhoneNumberKeyType.CarPhone:
                    writer.WriteValue("CarPhone");
                    break;
                case PhoneNumberKeyType.CompanyMainPhone:
                    writer.WriteValue("CompanyMainPhone");
                    break;
                case PhoneNumberKeyType.HomeFax:
                    writer.WriteValue("HomeFax");
                    break;
                case PhoneNumberKeyType.HomePhone:
                    writer.WriteValue("HomePhone");
                    break;
                case PhoneNumberKeyType.HomePhone2:
                    writer.WriteValue("HomePhone2");
                    break;
                case PhoneNumberKeyType.Isdn:
                    writer.WriteValue("Isdn");
                    break;
                case PhoneNumberKeyType.MobilePhone:
                    writer.WriteValue("MobilePhone");
                    break;
                case PhoneNumberKeyType.OtherFax:
                    writer.WriteValue("OtherFax");
                    break;
                case PhoneNumberKeyType.OtherTelephone:
                    writer.WriteValue("OtherTelephone");
                    break;
                case PhoneNumberKeyType.Pager:
                    writer.WriteValue("Pager");
                    break;
                case PhoneNumberKeyType.PrimaryPhone:
                    writer.WriteValue("PrimaryPhone");
                    break;
                case PhoneNumberKeyType.RadioPhone:
                    writer.WriteValue("RadioPhone");
                    break;
                case PhoneNumberKeyType.Telex:
                    writer.WriteValue("Telex");
                    break;
                case PhoneNumberKeyType.TtyTddPhone:
                    writer.WriteValue("TtyTddPhone");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Writes one of two origins, ActiveDirectory or Store. Any other value throws before the
    /// writer is used.
    /// </summary>
    internal class ContactSourceWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ContactSourceType value)
        {
            switch (value)
            {
                case ContactSourceType.ActiveDirectory:
                    writer.WriteValue("ActiveDirectory");
                    break;
                case ContactSourceType.Store:
                    writer.WriteValue("Store");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Three keys, ImAddress1 to ImAddress3, following the same numbered pattern as
    /// EmailAddressKeyWriter but for a separate enum type.
    /// </summary>
    internal class ImAddressKeyWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ImAddressKeyType value)
        {
            switch (value)
            {
                case ImAddressKeyType.ImAddress1:
                    writer.WriteValue("ImAddress1");
                    break;
                case ImAddressKeyType.ImAddress2:
                    writer.WriteValue("ImAddress2");
                    break;
                case ImAddressKeyType.ImAddress3:
                    writer.WriteValue("ImAddress3");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Four cases: None plus the same three place names that PhysicalAddressKeyWriter writes. None
    /// is written as the word None rather than being left out.
    /// </summary>
    internal class PhysicalAddressIndexWriter
    {
        public static void Write(System.Xml.XmlWriter writer, PhysicalAddressIndexType value)
        {
            switch (value)
            {
                case PhysicalAddressIndexType.None:
                    writer.WriteValue("None");
                    break;
                case PhysicalAddressIndexType.Business:
                    writer.WriteValue("Business");
                    break;
                case PhysicalAddressIndexType.Home:
                    writer.WriteValue("Home");
                    break;
                case PhysicalAddressIndexType.Other:
                    writer.WriteValue("Other");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Seven request kinds. None and PrincipalWantsCopy each have their own case, so every listed
    /// member writes its own name verbatim and no value is mapped onto another.
    /// </summary>
    internal class MeetingRequestTypeWriter
    {
        public static void Write(System.Xml.XmlWriter writer, MeetingRequestTypeType value)
        {
            switch (value)
            {
                case MeetingRequestTypeType.None:
                    writer.WriteValue("None");
                    break;
                case MeetingRequestTypeType.FullUpdate:
                    writer.WriteValue("FullUpdate");
                    break;
                case MeetingRequestTypeType.InformationalUpdate:
                    writer.WriteValue("InformationalUpdate");
                    break;
                case MeetingRequestTypeType.NewMeetingRequest:
                    writer.WriteValue("NewMeetingRequest");
                    break;
                case MeetingRequestTypeType.Outdated:
                    writer.WriteValue("Outdated");
                    break;
                case MeetingRequestTypeType.SilentUpdate:
                    writer.WriteValue("SilentUpdate");
                    break;
                case MeetingRequestTypeType.PrincipalWantsCopy:
                    writer.WriteValue("PrincipalWantsCopy");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Six states, including Max. Max is written as the literal Max like any other member; it is
    /// not treated as an upper bound or skipped.
    /// </summary>
    internal class TaskDelegateStateWriter
    {
        public static void Write(System.Xml.XmlWriter writer, TaskDelegateStateType value)
        {
            switch (value)
            {
                case TaskDelegateStateType.NoMatch:
                    writer.WriteValue("NoMatch");
                    break;
                case TaskDelegateStateType.OwnNew:
                    writer.WriteValue("OwnNew");
                    break;
                case TaskDelegateStateType.Owned:
                    writer.WriteValue("Owned");
                    break;
                case TaskDelegateStateType.Accepted:
                    writer.WriteValue("Accepted");
                    break;
                case TaskDelegateStateType.Declined:
                    writer.WriteValue("Declined");
                    break;
                case TaskDelegateStateType.Max:
                    writer.WriteValue("Max");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Five progress states, from NotStarted to Deferred. Any value outside these five throws
    /// before anything is written.
    /// </summary>
    internal class TaskStatusWriter
    {
        public static void Write(System.Xml.XmlWriter writer, TaskStatusType value)
        {
            switch (value)
            {
                case TaskStatusType.NotStarted:
                    writer.WriteValue("NotStarted");
                    break;
                case TaskStatusType.InProgress:
                    writer.WriteValue("InProgress");
                    break;
                case TaskStatusType.Completed:
                    writer.WriteValue("Completed");
                    break;
                case TaskStatusType.WaitingOnOthers:
                    writer.WriteValue("WaitingOnOthers");
                    break;
                case TaskStatusType.Deferred:
                    writer.WriteValue("Deferred");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Three levels: Low, Normal and High. The word Normal also appears in
    /// SensitivityChoicesWriter, but each writer accepts only its own enum type.
    /// </summary>
    internal class ImportanceChoicesWriter
    {
        public static void Write(System.Xml.XmlWriter writer, ImportanceChoicesType value)
        {
            switch (value)
            {
                case ImportanceChoicesType.Low:
                    writer.WriteValue("Low");
                    break;
                case ImportanceChoicesType.Normal:
                    writer.WriteValue("Normal");
                    break;
                case ImportanceChoicesType.High:
                    writer.WriteValue("High");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Three flag states: NotFlagged, Flagged and Complete. Each is written as its own word, with
    /// no boolean shortcut for flagged versus not flagged.
    /// </summary>
    internal class FlagStatusWriter
    {
        public static void Write(System.Xml.XmlWriter writer, FlagStatusType value)
        {
            switch (value)
            {
                case FlagStatusType.NotFlagged:
                    writer.WriteValue("NotFlagged");
                    break;
                case FlagStatusType.Flagged:
                    writer.WriteValue("Flagged");
                    break;
                case FlagStatusType.Complete:
                    writer.WriteValue("Complete");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Four positions: LatestReply, Other, Subject and Signature. Each member writes its own name,
    /// and any other value throws.
    /// </summary>
    internal class EmailPositionWriter
    {
        public static void Write(System.Xml.XmlWriter writer, EmailPositionType value)
        {
            switch (value)
            {
                case EmailPositionType.LatestReply:
                    writer.WriteValue("LatestReply");
                    break;
                case EmailPositionType.Other:
                    writer.WriteValue("Other");
                    break;
                case EmailPositionType.Subject:
                    writer.WriteValue("Subject");
                    break;
                case EmailPositionType.Signature:
                    writer.WriteValue("Signature");
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }

    /// <summary>
    /// Only None has a case, so every other value of PredictedMessageActionType, named or not,
    /// throws ArgumentOutOfRangeException. A call that returns normally has therefore always
    /// written None.
    /// </summary>
    internal class PredictedMessageActionWriter
    {
        public static void Write(System.Xml.XmlWriter writer, PredictedMessageActionType value)
        {
            switch (value)
            {
                case PredictedMessageActionType.None:
                    writer.WriteValue("None");
                    break;
                // A named member that reaches this branch is shown by its name in the message,
                // which makes the rejected value easy to spot. An integer with no member is shown
                // as its digits.
                default:
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
            }
        }
    }
}
