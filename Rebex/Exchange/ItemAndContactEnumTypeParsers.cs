/*
 * Converts text values read from XML into members of the Exchange item, calendar and contact
 * enums, with one static Parse method per enum type. Each method compares its input with a fixed
 * set of case-sensitive literals in a string switch and returns the member with the same spelling.
 * Any other input falls out of the switch and throws InvalidOperationException naming the text and
 * the target enum. That includes null, an empty string, different letter case or surrounding
 * whitespace. The parsers keep no state between calls, so they can be called in any order by a
 * caller that already knows which enum a value holds.
 */
using System;

namespace Rebex.Exchange
{
    // Enums used from xml need methods to convert them from xml string to enum.

    internal class BodyTypeTypeParser
    {
        /// <summary>
        /// Accepts exactly "HTML" and "Text". Matching is ordinal and case-sensitive, so "Html" or
        /// "text" miss both cases. For example, Parse("Text") returns BodyTypeType.Text, while
        /// Parse("text") throws with a message naming 'text' and 'BodyTypeType'.
        /// </summary>
        public static BodyTypeType Parse(string value)
        {
            // A null value matches no case label in a C# string switch, so null reaches the throw
            // below instead of raising NullReferenceException here.
            switch (value)
            {
                case "HTML": return BodyTypeType.HTML;
                case "Text": return BodyTypeType.Text;
            
            }
            // The throw is the only exit for unmatched input and no default member is returned. A
            // caller that must tolerate unknown values has to catch InvalidOperationException
            // itself. Because each case is written out by hand, a member added to the enum later
            // also needs a case here, or its text fails to parse.
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'BodyTypeType'.", value));
        }
    }

    internal class MailboxTypeTypeParser
    {
        /// <summary>
        /// Accepts eight strings. "Unknown" is an ordinary accepted literal that maps to
        /// MailboxTypeType.Unknown. It is not a fallback: a value the switch does not list still
        /// throws rather than becoming Unknown.
        /// </summary>
        public static MailboxTypeType Parse(string value)
        {
            switch (value)
            {
                case "Unknown": return MailboxTypeType.Unknown;
                case "OneOff": return MailboxTypeType.OneOff;
                case "Mailbox": return MailboxTypeType.Mailbox;
                case "PublicDL": return MailboxTypeType.PublicDL;
                case "PrivateDL": return MailboxTypeType.PrivateDL;
                // The same "Contact" text is also accepted by LocationSourceTypeParser, but each
                // parser knows only its own enum. The caller's choice of parser decides which
                // Contact member results.
                case "Contact": return MailboxTypeType.Contact;
                case "PublicFolder": return MailboxTypeType.PublicFolder;
                case "GroupMailbox": return MailboxTypeType.GroupMailbox;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'MailboxTypeType'.", value));
        }
    
    }

    internal class DistinguishedFolderIdNameTypeParser
    {
        /// <summary>
        /// Unlike the other parsers, all 41 folder names here are lowercase and must arrive that
        /// way. Parse("inbox") returns DistinguishedFolderIdNameType.inbox, while Parse("Inbox") or
        /// "INBOX" throws.
        /// </summary>
        public static DistinguishedFolderIdNameType Parse(string value)
        {
            switch (value)
            {
                case "calendar": return DistinguishedFolderIdNameType.calendar;
                case "contacts": return DistinguishedFolderIdNameType.contacts;
                case "deleteditems": return DistinguishedFolderIdNameType.deleteditems;
                case "drafts": return DistinguishedFolderIdNameType.drafts;
                case "inbox": return DistinguishedFolderIdNameType.inbox;
                case "journal": return DistinguishedFolderIdNameType.journal;
                case "notes": return DistinguishedFolderIdNameType.notes;
                case "outbox": return DistinguishedFolderIdNameType.outbox;
                case "sentitems": return DistinguishedFolderIdNameType.sentitems;
                case "tasks": return DistinguishedFolderIdNameType.tasks;
                case "msgfolderroot": return DistinguishedFolderIdNameType.msgfolderroot;
                case "publicfoldersroot": return DistinguishedFolderIdNameType.publicfoldersroot;
                case "root": return DistinguishedFolderIdNameType.root;
                case "junkemail": return DistinguishedFolderIdNameType.junkemail;
                case "searchfolders": return DistinguishedFolderIdNameType.searchfolders;
                case "voicemail": return DistinguishedFolderIdNameType.voicemail;
                // The four recoverable items strings are separate whole-string matches. A shared
                // prefix gives no partial match, so "recoverableitems" alone throws.
                case "recoverableitemsroot": return DistinguishedFolderIdNameType.recoverableitemsroot;
                case "recoverableitemsdeletions": return DistinguishedFolderIdNameType.recoverableitemsdeletions;
                case "recoverableitemsversions": return DistinguishedFolderIdNameType.recoverableitemsversions;
                case "recoverableitemspurges": return DistinguishedFolderIdNameType.recoverableitemspurges;
                // The archive strings repeat several non-archive names with an "archive" prefix,
                // and each maps to its own member. For example, "archivedeleteditems" returns
                // archivedeleteditems, never deleteditems.
                case "archiveroot": return DistinguishedFolderIdNameType.archiveroot;
                case "archivemsgfolderroot": return DistinguishedFolderIdNameType.archivemsgfolderroot;
                case "archivedeleteditems": return DistinguishedFolderIdNameType.archivedeleteditems;
                case "archiverecoverableitemsroot": return DistinguishedFolderIdNameType.archiverecoverableitemsroot;
                case "archiverecoverableitemsdeletions": return DistinguishedFolderIdNameType.archiverecoverableitemsdeletions;
                case "archiverecoverableitemsversions": return DistinguishedFolderIdNameType.archiverecoverableitemsversions;
                case "archiverecoverableitemspurges": return DistinguishedFolderIdNameType.archiverecoverableitemspurges;
                case "syncissues": return DistinguishedFolderIdNameType.syncissues;
                case "conflicts": return DistinguishedFolderIdNameType.conflicts;
                case "localfailures": return DistinguishedFolderIdNameType.localfailures;
                case "serverfailures": return DistinguishedFolderIdNameType.serverfailures;
                case "recipientcache": return DistinguishedFolderIdNameType.recipientcache;
                case "quickcontacts": return DistinguishedFolderIdNameType.quickcontacts;
                case "conversationhistory": return DistinguishedFolderIdNameType.conversationhistory;
                case "adminauditlogs": return DistinguishedFolderIdNameType.adminauditlogs;
                case "todosearch": return DistinguishedFolderIdNameType.todosearch;
                case "mycontacts": return DistinguishedFolderIdNameType.mycontacts;
                case "directory": return DistinguishedFolderIdNameType.directory;
                case "imcontactlist": return DistinguishedFolderIdNameType.imcontactlist;
                case "peopleconnect": return DistinguishedFolderIdNameType.peopleconnect;
                case "favorites": return DistinguishedFolderIdNameType.favorites;
            
            }
            // The message quotes the offending text between single quotes, so stray whitespace or
            // a case mismatch shows up in the exception text.
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'DistinguishedFolderIdNameType'.", value));
        }
    }

    internal class LocationSourceTypeParser
    {
        /// <summary>
        /// Accepts six strings. "None" is a literal like the others. An absent location source
        /// therefore has to be handled before calling, because null or an empty string throws
        /// instead of yielding LocationSourceType.None.
        /// </summary>
        public static LocationSourceType Parse(string value)
        {
            switch (value)
            {
                case "None": return LocationSourceType.None;
                case "LocationServices": return LocationSourceType.LocationServices;
                case "PhonebookServices": return LocationSourceType.PhonebookServices;
                case "Device": return LocationSourceType.Device;
                case "Contact": return LocationSourceType.Contact;
                case "Resource": return LocationSourceType.Resource;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'LocationSourceType'.", value));
        }
    }

    internal class ClientExtensionProvidedToTypeParser
    {
        /// <summary>
        /// Accepts only "Everyone" and "SpecificUsers". Any other audience text throws.
        /// </summary>
        public static ClientExtensionProvidedToType Parse(string value)
        {
            switch (value)
            {
                case "Everyone": return ClientExtensionProvidedToType.Everyone;
                case "SpecificUsers": return ClientExtensionProvidedToType.SpecificUsers;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'ClientExtensionProvidedToType'.", value));
        }
    }

    internal class ClientExtensionTypeTypeParser
    {
        /// <summary>
        /// Accepts "Default", "Private" and "MarketPlace", the last with a capital P. "Marketplace"
        /// is a different string to the ordinal switch and throws.
        /// </summary>
        public static ClientExtensionTypeType Parse(string value)
        {
            switch (value)
            {
                case "Default": return ClientExtensionTypeType.Default;
                case "Private": return ClientExtensionTypeType.Private;
                case "MarketPlace": return ClientExtensionTypeType.MarketPlace;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'ClientExtensionTypeType'.", value));
        }
    }

    internal class ClientExtensionScopeTypeParser
    {
        /// <summary>
        /// "Default" and "None" are also accepted by other parsers in this file, but they resolve
        /// to members of different enums. The result depends only on which parser is called.
        /// </summary>
        public static ClientExtensionScopeType Parse(string value)
        {
            switch (value)
            {
                case "None": return ClientExtensionScopeType.None;
                case "User": return ClientExtensionScopeType.User;
                case "Organization": return ClientExtensionScopeType.Organization;
                case "Default": return ClientExtensionScopeType.Default;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'ClientExtensionScopeType'.", value));
        }
    }

    internal class SendPromptTypeParser
    {
        /// <summary>
        /// Accepts "None", "Send" and "VotingOption". "None" is returned as an ordinary member, not
        /// as a signal that parsing failed.
        /// </summary>
        public static SendPromptType Parse(string value)
        {
            switch (value)
            {
                case "None": return SendPromptType.None;
                case "Send": return SendPromptType.Send;
                case "VotingOption": return SendPromptType.VotingOption;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'SendPromptType'.", value));
        }
    }

    internal class SensitivityChoicesTypeParser
    {
        /// <summary>
        /// Accepts four sensitivity levels. Both "Private" here and "Private" in
        /// ClientExtensionTypeTypeParser are valid, each producing its own enum's member.
        /// </summary>
        public static SensitivityChoicesType Parse(string value)
        {
            switch (value)
            {
                case "Normal": return SensitivityChoicesType.Normal;
                case "Personal": return SensitivityChoicesType.Personal;
                case "Private": return SensitivityChoicesType.Private;
                case "Confidential": return SensitivityChoicesType.Confidential;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'SensitivityChoicesType'.", value));
        }
    }

    internal class LegacyFreeBusyTypeParser
    {
        /// <summary>
        /// Accepts six strings. "OOF" matches only in capitals, so "Oof" throws. "NoData" is an
        /// accepted value, returned as LegacyFreeBusyType.NoData rather than raising an error.
        /// </summary>
        public static LegacyFreeBusyType Parse(string value)
        {
            switch (value)
            {
                case "Free": return LegacyFreeBusyType.Free;
                case "Tentative": return LegacyFreeBusyType.Tentative;
                case "Busy": return LegacyFreeBusyType.Busy;
                case "OOF": return LegacyFreeBusyType.OOF;
                case "WorkingElsewhere": return LegacyFreeBusyType.WorkingElsewhere;
                case "NoData": return LegacyFreeBusyType.NoData;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'LegacyFreeBusyType'.", value));
        }
    
    }

    internal class CalendarItemTypeTypeParser
    {
        /// <summary>
        /// Accepts four strings. "Exception" is plain text mapped to CalendarItemTypeType.Exception
        /// and has nothing to do with the InvalidOperationException thrown for unmatched input.
        /// </summary>
        public static CalendarItemTypeType Parse(string value)
        {
            switch (value)
            {
                case "Single": return CalendarItemTypeType.Single;
                case "Occurrence": return CalendarItemTypeType.Occurrence;
                case "Exception": return CalendarItemTypeType.Exception;
                case "RecurringMaster": return CalendarItemTypeType.RecurringMaster;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'CalendarItemTypeType'.", value));
        }
    }

    internal class ResponseTypeTypeParser
    {
        /// <summary>
        /// Accepts six response strings. "Unknown" and "NoResponseReceived" are both accepted and
        /// give different members; neither is produced for text the switch does not list, which
        /// throws.
        /// </summary>
        public static ResponseTypeType Parse(string value)
        {
            switch (value)
            {
                case "Unknown": return ResponseTypeType.Unknown;
                case "Organizer": return ResponseTypeType.Organizer;
                case "Tentative": return ResponseTypeType.Tentative;
                case "Accept": return ResponseTypeType.Accept;
                case "Decline": return ResponseTypeType.Decline;
                case "NoResponseReceived": return ResponseTypeType.NoResponseReceived;
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'ResponseTypeType'.", value));
        }
    }

    internal class MonthNamesTypeParser
    {
        /// <summary>
        /// Accepts the twelve full English month names with an initial capital. Abbreviations such
        /// as "Jan" and digits such as "1" throw. The result is an enum member, so any month number
        /// comes from the enum's own values, which are not set here.
        /// </summary>
        public static MonthNamesType Parse(string value)
        {
            switch (value)
            {
                case "January": return MonthNamesType.January;
                case "February": return MonthNamesType.February;
                case "March": return MonthNamesType.March;
                case "April": return MonthNamesType.April;
                case "May": return MonthNamesType.May;
                case "June": return MonthNamesType.June;
                case "July": return MonthNamesType.July;
                case "August": return MonthNamesType.August;
                case "September": return MonthNamesType.September;
                case "October": return MonthNamesType.October;
                case "November": return MonthNamesType.November;
                case "December": return MonthNamesType.December;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'MonthNamesType'.", value));
        }
    }

    internal class DayOfWeekIndexTypeParser
    {
        /// <summary>
        /// Accepts five positions, and "Last" is the only one beyond "Fourth". Any other text, such
        /// as "Fifth" or a digit, throws.
        /// </summary>
        public static DayOfWeekIndexType Parse(string value)
        {
            switch (value)
            {
                case "First": return DayOfWeekIndexType.First;
                case "Second": return DayOfWeekIndexType.Second;
                case "Third": return DayOfWeekIndexType.Third;
                case "Fourth": return DayOfWeekIndexType.Fourth;
                case "Last": return DayOfWeekIndexType.Last;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'DayOfWeekIndexType'.", value));
        }
    }

    internal class DayOfWeekTypeParser
    {
        /// <summary>
        /// Accepts ten strings: the seven day names plus "Day", "Weekday" and "WeekendDay". These
        /// three are returned as ordinary members, so a caller that needs one specific day has to
        /// test for them after parsing.
        /// </summary>
        public static DayOfWeekType Parse(string value)
        {
            switch (value)
            {
                case "Sunday": return DayOfWeekType.Sunday;
                case "Monday": return DayOfWeekType.Monday;
                case "Tuesday": return DayOfWeekType.Tuesday;
                case "Wednesday": return DayOfWeekType.Wednesday;
                case "Thursday": return DayOfWeekType.Thursday;
                case "Friday": return DayOfWeekType.Friday;
                case "Saturday": return DayOfWeekType.Saturday;
                case "Day": return DayOfWeekType.Day;
                case "Weekday": return DayOfWeekType.Weekday;
                case "WeekendDay": return DayOfWeekType.WeekendDay;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'DayOfWeekType'.", value));
        }
    }

    internal class TransitionTargetKindTypeParser
    {
        /// <summary>
        /// Accepts only "Period" and "Group". Matching is case-sensitive like every other parser
        /// here, so "period" throws.
        /// </summary>
        public static TransitionTargetKindType Parse(string value)
        {
            switch (value)
            {
                case "Period": return TransitionTargetKindType.Period;
                case "Group": return TransitionTargetKindType.Group;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'TransitionTargetKindType'.", value));
        }
    }

    internal class LobbyBypassTypeParser
    {
        /// <summary>
        /// Accepts "Disabled" and "EnabledForGatewayParticipants", the second only as that exact
        /// whole string.
        /// </summary>
        public static LobbyBypassType Parse(string value)
        {
            switch (value)
            {
                case "Disabled": return LobbyBypassType.Disabled;
                case "EnabledForGatewayParticipants": return LobbyBypassType.EnabledForGatewayParticipants;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'LobbyBypassType'.", value));
        }
    }

    internal class OnlineMeetingAccessLevelTypeParser
    {
        /// <summary>
        /// Accepts four access levels. "Internal" and "Everyone" are also accepted by
        /// PresentersTypeParser, with separate results for each enum.
        /// </summary>
        public static OnlineMeetingAccessLevelType Parse(string value)
        {
            switch (value)
            {
                case "Locked": return OnlineMeetingAccessLevelType.Locked;
                case "Invited": return OnlineMeetingAccessLevelType.Invited;
                case "Internal": return OnlineMeetingAccessLevelType.Internal;
                case "Everyone": return OnlineMeetingAccessLevelType.Everyone;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'OnlineMeetingAccessLevelType'.", value));
        }
    }

    internal class PresentersTypeParser
    {
        /// <summary>
        /// Accepts three strings. "Disabled" also appears in LobbyBypassTypeParser, and the parser
        /// chosen decides which enum's member is returned.
        /// </summary>
        public static PresentersType Parse(string value)
        {
            switch (value)
            {
                case "Disabled": return PresentersType.Disabled;
                case "Internal": return PresentersType.Internal;
                case "Everyone": return PresentersType.Everyone;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'PresentersType'.", value));
        }
    }

    internal class FileAsMappingTypeParser
    {
        /// <summary>
        /// Accepts 18 strings. "None" and "Empty" are distinct literals that give distinct members.
        /// Look-alike names such as "LastCommaFirst", "LastCommaFirstCompany" and
        /// "CompanyLastCommaFirst" are matched as whole strings, so word order must be exact.
        /// </summary>
        public static FileAsMappingType Parse(string value)
        {
            switch (value)
            {
                case "None": return FileAsMappingType.None;
                case "LastCommaFirst": return FileAsMappingType.LastCommaFirst;
                case "FirstSpaceLast": return FileAsMappingType.FirstSpaceLast;
                case "Company": return FileAsMappingType.Company;
                case "LastCommaFirstCompany": return FileAsMappingType.LastCommaFirstCompany;
                case "CompanyLastFirst": return FileAsMappingType.CompanyLastFirst;
                case "LastFirst": return FileAsMappingType.LastFirst;
                case "LastFirstCompany": return FileAsMappingType.LastFirstCompany;
                case "CompanyLastCommaFirst": return FileAsMappingType.CompanyLastCommaFirst;
                case "LastFirstSuffix": return FileAsMappingType.LastFirstSuffix;
                case "LastSpaceFirstCompany": return FileAsMappingType.LastSpaceFirstCompany;
                case "CompanyLastSpaceFirst": return FileAsMappingType.CompanyLastSpaceFirst;
                case "LastSpaceFirst": return FileAsMappingType.LastSpaceFirst;
                case "DisplayName": return FileAsMappingType.DisplayName;
                case "FirstName": return FileAsMappingType.FirstName;
                case "LastFirstMiddleSuffix": return FileAsMappingType.LastFirstMiddleSuffix;
                case "LastName": return FileAsMappingType.LastName;
                case "Empty": return FileAsMappingType.Empty;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'FileAsMappingType'.", value));
        }
    }

    internal class EmailAddressKeyTypeParser
    {
        /// <summary>
        /// Accepts only "EmailAddress1" to "EmailAddress3". A higher suffix such as "EmailAddress4"
        /// throws.
        /// </summary>
        public static EmailAddressKeyType Parse(string value)
        {
            switch (value)
            {
                case "EmailAddress1": return EmailAddressKeyType.EmailAddress1;
                case "EmailAddress2": return EmailAddressKeyType.EmailAddress2;
                case "EmailAddress3": return EmailAddressKeyType.EmailAddress3;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'EmailAddressKeyType'.", value));
        }
    }

    internal class PhysicalAddressKeyTypeParser
    {
        /// <summary>
        /// Accepts "Business", "Home" and "Other". Unlike PhysicalAddressIndexTypeParser, which
        /// takes the same three plus "None", this parser throws on "None".
        /// </summary>
        public static PhysicalAddressKeyType Parse(string value)
        {
            switch (value)
            {
                case "Business": return PhysicalAddressKeyType.Business;
                case "Home": return PhysicalAddressKeyType.Home;
                case "Other": return PhysicalAddressKeyType.Other;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'PhysicalAddressKeyType'.", value));
        }
    }

    internal class PhoneNumberKeyTypeParser
    {
        /// <summary>
        /// Accepts 19 strings. "BusinessPhone2" and "HomePhone2" are separate whole-string cases,
        /// not a base name with a suffix. Case must match exactly, so "TTYTDDPhone" throws.
        /// </summary>
        public static PhoneNumberKeyType Parse(string value)
        {
            switch (value)
            {
                case "AssistantPhone": return PhoneNumberKeyType.AssistantPhone;
                case "BusinessFax": return PhoneNumberKeyType.BusinessFax;
                case "BusinessPhone": return PhoneNumberKeyType.BusinessPhone;
                case "BusinessPhone2": return PhoneNumberKeyType.BusinessPhone2;
                case "Callback": return PhoneNumberKeyType.Callback;
                case "CarPhone": return PhoneNumberKeyType.CarPhone;
                case "CompanyMainPhone": return PhoneNumberKeyType.CompanyMainPhone;
                case "HomeFax": return PhoneNumberKeyType.HomeFax;
                case "HomePhone": return PhoneNumberKeyType.HomePhone;
                case "HomePhone2": return PhoneNumberKeyType.HomePhone2;
                case "Isdn": return PhoneNumberKeyType.Isdn;
                case "MobilePhone": return PhoneNumberKeyType.MobilePhone;
                case "OtherFax": return PhoneNumberKeyType.OtherFax;
                case "OtherTelephone": return PhoneNumberKeyType.OtherTelephone;
                case "Pager": return PhoneNumberKeyType.Pager;
                case "PrimaryPhone": return PhoneNumberKeyType.PrimaryPhone;
                case "RadioPhone": return PhoneNumberKeyType.RadioPhone;
                case "Telex": return PhoneNumberKeyType.Telex;
                case "TtyTddPhone": return PhoneNumberKeyType.TtyTddPhone;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'PhoneNumberKeyType'.", value));
        }
    }

    internal class ContactSourceTypeParser
    {
        /// <summary>
        /// Accepts only "ActiveDirectory" and "Store". Any other source text throws.
        /// </summary>
        public static ContactSourceType Parse(string value)
        {
            switch (value)
            {
                case "ActiveDirectory": return ContactSourceType.ActiveDirectory;
                case "Store": return ContactSourceType.Store;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'ContactSourceType'.", value));
        }
    }

    internal class ImAddressKeyTypeParser
    {
        /// <summary>
        /// Accepts only "ImAddress1" to "ImAddress3". Any other suffix throws, the same pattern as
        /// EmailAddressKeyTypeParser.
        /// </summary>
        public static ImAddressKeyType Parse(string value)
        {
            switch (value)
            {
                case "ImAddress1": return ImAddressKeyType.ImAddress1;
                case "ImAddress2": return ImAddressKeyType.ImAddress2;
                case "ImAddress3": return ImAddressKeyType.ImAddress3;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'ImAddressKeyType'.", value));
        }
    }

    internal class PhysicalAddressIndexTypeParser
    {
        /// <summary>
        /// Accepts "None", "Business", "Home" and "Other". "None" is a valid result here, so the
        /// parser cannot be used to tell whether an address index is set; only unlisted text
        /// throws.
        /// </summary>
        public static PhysicalAddressIndexType Parse(string value)
        {
            switch (value)
            {
                case "None": return PhysicalAddressIndexType.None;
                case "Business": return PhysicalAddressIndexType.Business;
                case "Home": return PhysicalAddressIndexType.Home;
                case "Other": return PhysicalAddressIndexType.Other;
            
            }
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'PhysicalAddressIndexType'.", value));
        }
    }

    internal class MeetingRequestTypeTypeParser
    {
        /// <summary>
        /// Accepts seven strings. "None" is returned as an ordinary member, and "Outdated" is a
        /// normal value rather than an error.
        /// </summary>
        public static MeetingRequestTypeType Parse(string value)
        {
            switch (value)
            {
                case "None": return MeetingRequestTypeType.None;
                case "FullUpdate": return MeetingRequestTypeType.FullUpdate;
                case "InformationalUpdate": return MeetingRequestTypeType.InformationalUpdate;
                case "NewMeetingRequest": return MeetingRequestTypeType.NewMeetingRequest;
                case "Outdated": return MeetingRequestTypeType.Outdated;
                case "SilentUpdate": return MeetingRequestTypeType.SilentUpdate;
                case "PrincipalWantsCopy": return MeetingRequestTypeType.PrincipalWantsCopy;
            
            }
            // As in every parser above, the method returns from inside the switch for each match.
            // Only text with no matching case reaches this throw.
            throw new InvalidOperationException(String.Format("Could not parse string enum value '{0}' to enum type 'MeetingRequestTypeType'.", value));
        }
    }
}
